/*
 * Alert sticker for the I70 views that opens road details when OpenCommand runs. The command is
 * created once in the constructor and marked JsonIgnore, so it is left out of serialized stickers.
 * Id and Description raise change notifications only on real changes.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Json;
using Newtonsoft.Json;

namespace ColoradoRoads.ViewModels.I70
{
    [Preserve(AllMembers = true)]
    public class AlertSticker : Sticker
    {
        private int id;

        public int Id
        {
            get { return id; }
            set
            {
                if (id == value)
                {
                    return;
                }

                id = value;
                RaisePropertyChanged(nameof(Id));
            }
        }

        private string description;

        public string Description
        {
            get { return description; }
            set
            {
                // Ordinal comparison, and two nulls count as equal.
                if (string.Equals(description, value))
                {
                    return;
                }

                description = value;
                RaisePropertyChanged(nameof(Description));
            }
        }

        private IMvxCommand openCommand;

        [JsonIgnore]
        public IMvxCommand OpenCommand
        {
            get { return openCommand; }
            set
            {
                if (Equals(openCommand, value))
                {
                    return;
                }

                openCommand = value;
                RaisePropertyChanged(nameof(OpenCommand));
            }
        }

        public AlertSticker()
        {
            // Assigned through the property setter, so it raises the OpenCommand change
            // notification during construction.
            OpenCommand = new MvxCommand(HandleOpenCommand);
        }

        private void HandleOpenCommand()
        {
            // Passes the current Id, read when the command runs, to RoadDetailsViewModel.
            this.ShowViewModelWithParameters<RoadDetailsViewModel, int>(this.Id);
        }
    }
}
