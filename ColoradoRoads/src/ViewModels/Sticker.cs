/*
 * Base view model for list stickers, holding a display state and a title that notify bindings only
 * when their value actually changes.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Json;
using ColoradoRoads.Enums;

namespace ColoradoRoads.ViewModels
{
    [Preserve(AllMembers=true)]
    public abstract class Sticker : MvxViewModel, IStickerMarker
    {
        protected Sticker()
        {
        }

        private StickerHolderState _stickerState;
		public StickerHolderState StickerState
        {
            get { return _stickerState; }
            set
            {
                // Returning early on an equal value avoids a redundant change notification.
                if (_stickerState == value) { return; }
                _stickerState = value;
                RaisePropertyChanged("StickerState");
            }
        }

		string _title;
		public string Title {
			get { return _title; }
			set {
				// Ordinal comparison means a change in letter case alone still raises a
				// notification.
				if (System.String.Equals (_title, value, System.StringComparison.Ordinal)) {
					return;
				}

				_title = value;
				RaisePropertyChanged ("Title");
			}
		}
    }
}
