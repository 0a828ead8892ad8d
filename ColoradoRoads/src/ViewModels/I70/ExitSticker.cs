/*
 * Bindable view model for one I70 exit: name, number, condition, speed, speed bar, camera image
 * address and map coordinates, plus two commands. The constructor creates OpenCameraCommand and
 * OpenMapCommand. Each handler checks a computed availability flag when it runs, then either
 * navigates or shows a toast. The CameraImageUrl and MapInfo setters also announce the flag
 * derived from them, so bound availability indicators refresh with the data.
 */
using MvvmCross.Plugins.Json;
using ColoradoRoads.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;

namespace ColoradoRoads.ViewModels.I70
{
    [Preserve(AllMembers = true)]
    public class ExitSticker : Sticker
    {
        private SpeedBarModel speedBar;

        public SpeedBarModel SpeedBar
        {
            get { return speedBar; }
            set
            {
                if (Equals(speedBar, value))
                {
                    return;
                }

                speedBar = value;
                RaisePropertyChanged(nameof(SpeedBar));
            }
        }

        private string name;

        public string Name
        {
            get { return name; }
            set
            {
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

        private int speed;

        public int Speed
        {
            get { return speed; }
            set
            {
                if (speed == value)
                {
                    return;
                }

                speed = value;
                RaisePropertyChanged(nameof(Speed));
            }
        }

        private string cameraImageUrl;

        public string CameraImageUrl
        {
            get { return cameraImageUrl; }
            set
            {
                if (string.Equals(cameraImageUrl, value))
                {
                    return;
                }

                cameraImageUrl = value;
                // IsVideoAvailable has no setter of its own, so this setter must announce it;
                // without this line, bound camera indicators stay stale when the URL changes.
                RaisePropertyChanged(nameof(IsVideoAvailable));
                RaisePropertyChanged(nameof(CameraImageUrl));
            }
        }

        private MapInfo mapInfo;

        public MapInfo MapInfo
        {
            get { return mapInfo; }
            set
            {
                // Reference comparison, because MapInfo does not override Equals. Changing
                // Latitude or Longitude on the stored instance raises nothing and leaves
                // IsLocationAvailable stale until a different instance is assigned.
                if (Equals(mapInfo, value))
                {
                    return;
                }

                mapInfo = value;
                // The derived flag is announced before MapInfo itself, the same pattern as the
                // camera URL setter.
                RaisePropertyChanged(nameof(IsLocationAvailable));
                RaisePropertyChanged(nameof(MapInfo));
            }
        }

        [JsonIgnore]
        public bool IsVideoAvailable => !string.IsNullOrEmpty(CameraImageUrl);

        /// <summary>
        /// Both coordinates must be non-empty, and the null-conditional makes a null MapInfo read
        /// as unavailable. For example, Latitude "39.7" with Longitude "" gives false, so
        /// OpenMapCommand shows the toast. The strings are not parsed, so any non-empty text
        /// passes.
        /// </summary>
        public bool IsLocationAvailable =>
            !string.IsNullOrEmpty(MapInfo?.Latitude) &&
            !string.IsNullOrEmpty(MapInfo?.Longitude);

        private IMvxCommand openCameraCommand;

        [JsonIgnore]
        public IMvxCommand OpenCameraCommand
        {
            get { return openCameraCommand; }
            set
            {
                if (Equals(openCameraCommand, value))
                {
                    return;
                }

                openCameraCommand = value;
                RaisePropertyChanged(nameof(OpenCameraCommand));
            }
        }

        private IMvxCommand openMapCommand;

        [JsonIgnore]
        public IMvxCommand OpenMapCommand
        {
            get { return openMapCommand; }
            set
            {
                if (Equals(openMapCommand, value))
                {
                    return;
                }

                openMapCommand = value;
                RaisePropertyChanged(nameof(OpenMapCommand));
            }
        }

        public ExitSticker()
        {
            // Set through the property setters, which raise their change notifications during
            // construction.
            OpenCameraCommand = new MvxCommand(HandleOpenCameraCommand);
            OpenMapCommand = new MvxCommand(HandleOpenMapCommand);
        }

        private void HandleOpenMapCommand()
        {
            // Checked when the command runs, because the command has no canExecute and stays
            // enabled; unavailable data leads to the toast.
            if (IsLocationAvailable)
            {
                // MapInfo is non-null here because IsLocationAvailable returned true.
                ShowMapViewWithCoordinates(Name, MapInfo.Latitude, MapInfo.Longitude);
            }
            else
            {
                Mvx.Resolve<IPlatform>().ShowToast("No location available..");
            }
        }

        private void HandleOpenCameraCommand()
        {
            // Same pattern as the map handler: the image opens modally only when the URL is
            // non-empty.
            if (IsVideoAvailable)
            {
                ShowImageModally(CameraImageUrl);
            }
            else
            {
                Mvx.Resolve<IPlatform>().ShowToast("No camera available..");
            }
        }
    }
}
