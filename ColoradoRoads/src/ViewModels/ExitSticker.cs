/*
 * Bindable data for one road exit: name, number, condition, speeds in both directions, favorite
 * flag, camera image address and map info text. Every setter first compares the new value with the
 * stored one and calls RaisePropertyChanged only on a change, so rebinding identical data raises
 * no notifications.
 */
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.ViewModels
{
    [Preserve(AllMembers = true)]
    public class ExitSticker : Sticker
    {
        private string name;

        public string Name
        {
            get { return name; }
            set
            {
                // string.Equals is ordinal and treats two nulls as equal, so null to null raises
                // nothing, while null to an empty string does.
                if (string.Equals(name, value))
                {
                    return;
                }

                name = value;
                RaisePropertyChanged(nameof(Name));
            }
        }

        private string number;

        public string Number
        {
            get { return number; }
            set
            {
                if (string.Equals(number, value))
                {
                    return;
                }

                number = value;
                RaisePropertyChanged(nameof(Number));
            }
        }

        private string roadCondition;

        public string RoadCondition
        {
            get { return roadCondition; }
            set
            {
                if (string.Equals(roadCondition, value))
                {
                    return;
                }

                roadCondition = value;
                RaisePropertyChanged(nameof(RoadCondition));
            }
        }

		/// <summary>
		/// Direct does not override Equals, so the setter compares references. Assigning a new
		/// Direct with the same Speed and Level still notifies, while editing fields of the stored
		/// instance notifies nobody.
		/// </summary>
		private Direct fromDirection;

        public Direct FromDirection
        {
            get { return fromDirection; }
            set
            {
                if (Equals(fromDirection, value))
                {
                    return;
                }

                fromDirection = value;
                RaisePropertyChanged(nameof(FromDirection));
            }
        }

        private Direct toDirection;

        public Direct ToDirection
        {
            get { return toDirection; }
            set
            {
                if (Equals(toDirection, value))
                {
                    return;
                }

                toDirection = value;
                RaisePropertyChanged(nameof(ToDirection));
            }
        }

        private bool isFavorite;

        public bool IsFavorite
        {
            get { return isFavorite; }
            set
            {
                // Value comparison, so setting true twice raises a single notification.
                if (isFavorite == value)
                {
                    return;
                }

                isFavorite = value;
                RaisePropertyChanged(nameof(IsFavorite));
            }
        }

        /// <summary>
        /// Bindings must refer to this property by its exact name, CamreImageUrl.
        /// </summary>
        private string camreImageUrl;

        public string CamreImageUrl
        {
            get { return camreImageUrl; }
            set
            {
                if (string.Equals(camreImageUrl, value))
                {
                    return;
                }

                camreImageUrl = value;
                RaisePropertyChanged(nameof(CamreImageUrl));
            }
        }
		/// <summary>
		/// A plain string here, unlike the I70 ExitSticker, whose MapInfo holds latitude and
		/// longitude separately.
		/// </summary>
		private string mapInfo;

        public string MapInfo
        {
            get { return mapInfo; }
            set
            {
                if (string.Equals(mapInfo, value))
                {
                    return;
                }

                mapInfo = value;
                RaisePropertyChanged(nameof(MapInfo));
            }
        }        
    }
}
