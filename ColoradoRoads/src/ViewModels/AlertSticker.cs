/*
 * Sticker view model for an alert that responds to two taps: the first ExpandAndOpenCommand run
 * expands a collapsed sticker, and a later run opens road details for its Id. Id and Description
 * are bindable and raise change notifications only when their value actually changes.
 */
using ColoradoRoads.Enums;
using MvvmCross.Plugins.Json;
using MvvmCross.Core.ViewModels;

namespace ColoradoRoads.ViewModels
{
    [Preserve(AllMembers = true)]
    public class AlertSticker : Sticker
    {
        public AlertSticker()
        {
            ExpandAndOpenCommand = new MvxCommand(HandleExpandAndOpenCommand);
        }

        private IMvxCommand expandAndOpenCommand;

        public IMvxCommand ExpandAndOpenCommand
        {
            get { return expandAndOpenCommand; }
            set
            {
                if (Equals(expandAndOpenCommand, value))
                {
                    return;
                }

                expandAndOpenCommand = value;
                RaisePropertyChanged(nameof(ExpandAndOpenCommand));
            }
        }

        private void HandleExpandAndOpenCommand()
        {
            // Any state other than Collapsed, including Expand and Flipped, falls through to
            // navigation.
            if (StickerState == StickerHolderState.Collapsed)
            {
                // Assigns Expand and then Expanded back to back, so a handler that reacts to each
                // StickerState assignment sees the intermediate state before the final one.
                StickerState = StickerHolderState.Expand;
                StickerState = StickerHolderState.Expanded;
                return;
            }

            // Id is read when the command runs, so a later Id update is honored.
            ShowViewModel<RoadDetailsViewModel>(new InitParameter<int>(Id), null);
        }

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
                if (string.Equals(description, value))
                {
                    return;
                }

                description = value;
                RaisePropertyChanged(nameof(Description));
            }
        }
    }
}
