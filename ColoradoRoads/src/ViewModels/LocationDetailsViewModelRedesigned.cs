/*
 * Loads one location's details by the id it was opened with and tracks whether that location is
 * stored as a favourite. Start runs the load, and the server call goes through the base wrapper,
 * which reports a failure and returns null, leaving the screen empty. The favourite button toggles
 * the stored state through the repository facade and then reads it back. The forecast and history
 * buttons open their screens with the same id.
 */
using System.Threading.Tasks;
using ColoradoRoads.Api;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Json;
using LocationDetailsModel = ColoradoRoads.Api.Redesigned.LocationDetailsModel;

namespace ColoradoRoads.ViewModels
{
    /// <summary>
    /// Details of one location, opened with its id: travel, weather and camera, whether it is a
    /// favourite, and its forecast and history screens.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class LocationDetailsViewModelRedesigned : ViewModelBase<int>
    {
        private readonly IFavoriteLocationsRepositoryFacade _favoriteLocationsFacade;

        public LocationDetailsViewModelRedesigned(IFavoriteLocationsRepositoryFacade favoriteLocationsFacade)
        {
            _favoriteLocationsFacade = favoriteLocationsFacade;

            FavoriteCommand = new MvxAsyncCommand(HandleFavoriteCommand);
            // Both lambdas read InitData when they run, not when they are built, so they pass the
            // id that Init set after construction.
            ShowForecastCommand = new MvxAsyncCommand(() => ShowViewModelWithParameters<ForecastDetailsViewModel, int>(InitData));
            ShowHistoryCommand = new MvxAsyncCommand(() => ShowViewModelWithParameters<HistoricalViewModel, int>(InitData));
        }

        #region Properties

        private LocationDetailsModel _dataModel;
        public LocationDetailsModel DataModel
        {
            get { return _dataModel; }
            set
            {
                if (Equals(_dataModel, value))
                    return;
                _dataModel = value;
                RaisePropertyChanged(nameof(DataModel));
            }
        }

        private bool _isFavorite;
        public bool IsFavorite
        {
            get { return _isFavorite; }
            set
            {
                if (_isFavorite == value)
                    return;
                _isFavorite = value;
                RaisePropertyChanged(nameof(IsFavorite));
            }
        }

        public IMvxAsyncCommand FavoriteCommand { get; }

        public IMvxAsyncCommand ShowForecastCommand { get; }

        public IMvxAsyncCommand ShowHistoryCommand { get; }

        #endregion

        protected override async Task ObtainAndPrepareDataAsync()
        {
            var model = await ServerCommandWrapper(_serverApiService.Value.GetLocationDetailsNew, InitData);
            if (model != null)
            {
                Title = model.Name;
                DataModel = model;
                // Title and model are already shown while the favourite check is still awaited.
                IsFavorite = await _favoriteLocationsFacade.IsFavorite(model);
            }
        }

        /// <summary>
        /// Toggles the stored state, then shows what is stored.
        /// </summary>
        private async Task HandleFavoriteCommand()
        {
            // Until a load has succeeded, the button does nothing.
            if (DataModel == null)
                return;

            await _favoriteLocationsFacade.TriggerState(DataModel);
            // Reading the state back after the toggle keeps IsFavorite equal to what is stored,
            // instead of flipping it locally.
            IsFavorite = await _favoriteLocationsFacade.IsFavorite(DataModel);
        }
    }
}
