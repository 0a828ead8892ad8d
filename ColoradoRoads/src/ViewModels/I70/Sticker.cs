/*
 * Abstract base for I70 stickers that provides a bindable Title, which notifies only on change.
 * The JsonConverter attribute makes Newtonsoft.Json route Sticker values, including items in
 * Segment lists, through StickerJsonConverter.
 */
using ColoradoRoads.CustomJsonConverters;
using MvvmCross.Plugins.Json;
using Newtonsoft.Json;

namespace ColoradoRoads.ViewModels.I70
{
    [Preserve(AllMembers = true)]
    [JsonConverter(typeof(StickerJsonConverter))]
    public abstract class Sticker : ViewModelBase
    {
        protected Sticker()
        {

        }

        private string title;

        public string Title
        {
            get { return title; }
            set
            {
                if (string.Equals(title, value))
                {
                    return;
                }

                title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }
    }
}
