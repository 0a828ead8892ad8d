/*
 * Bindable speed bar holding a speed, a background resource name and a text color string, plus
 * MvxTextColor derived from that string. The TextColor setter also announces MvxTextColor, so
 * bound colors follow the string.
 */
using ColoradoRoads.Helpers;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Json;
using MvvmCross.Platform.UI;
using Newtonsoft.Json;

namespace ColoradoRoads.ViewModels.I70
{
    [Preserve(AllMembers = true)]
    public class SpeedBarModel : MvxViewModel
    {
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

        private string backgroundResource;

        public string BackgroundResource
        {
            get { return backgroundResource; }
            set
            {
                if (string.Equals(backgroundResource, value))
                {
                    return;
                }

                backgroundResource = value;
                RaisePropertyChanged(nameof(BackgroundResource));
            }
        }

        private string textColor;

        public string TextColor
        {
            get { return textColor; }
            set
            {
                if (string.Equals(textColor, value))
                {
                    return;
                }

                textColor = value;
                // MvxTextColor has no setter or backing field, so this line is what tells bindings
                // to re-read it.
                RaisePropertyChanged(nameof(MvxTextColor));
                RaisePropertyChanged(nameof(TextColor));
            }
        }

        [JsonIgnore]
        public MvxColor MvxTextColor
        {
            get
            {
                // Recomputed on every read from the current TextColor; the first three entries of
                // the returned array become red, green and blue.
                var color = DecimalUtil.HexToComponentColor(TextColor);
                // Alpha is fixed at 255, so the color is always fully opaque whatever TextColor
                // holds.
                return new MvxColor(color[0], color[1], color[2], 255);
            }
        }
    }
}
