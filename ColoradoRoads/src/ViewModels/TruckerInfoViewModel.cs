/*
 * Builds the trucker info screen from server data and local markers. The constructor wires the
 * video, map, FAQ and menu commands. ObtainAndPrepareDataAsync fetches released chain notices and
 * road status notifications, appends truck parking markers, and wraps each item in a holder whose
 * select command opens road details by Id. Every property setter returns early on an equal value,
 * so change notifications fire only on real changes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ColoradoRoads.Enums;
using ColoradoRoads.Interfaces;
using ColoradoRoads.Models;
using CRoadsModels.Models;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Json;
using System;

namespace ColoradoRoads.ViewModels
{
    [Preserve(AllMembers = true)]
    public class TruckerInfoViewModel : ViewModelBase<TypedEventArgs<string>>
    {
        /// <summary>
        /// A public field rather than a property, so assigning it raises no change notification for
        /// bindings.
        /// </summary>
        public int ListItemsCount = 0;

        public TruckerInfoViewModel()
        {
            OpenMapChainStationCommand = new MvxAsyncCommand(HandleOpenMapChainStationCommand);
            // The lambda reads VideoUrl when the command runs, not when it is built, so a URL
            // assigned after construction is the one shown.
            OpenChainVideoCommand = new MvxCommand(() => ShowVideoModally(VideoUrl));
            OpenChainFAQCommand = new MvxAsyncCommand(HandleOpenChainFAQCommand);
            // The menu command just closes this view model.
            ShowMenuCommand = new MvxAsyncCommand(Close);
        }
        
        #region Properties

        public override string Title
        {
            get { return "Trucker Info"; }
        }

        public string ScreenTitle
        {
            get { return "BRINODEX Trucker Info"; }
        }

        private string _videoUrl;

        public string VideoUrl
        {
            get
            {
                return this._videoUrl;
            }
            set
            {
                // Ordinal comparison treats a case-only difference as a change, while assigning an
                // identical string raises nothing.
                if (string.Equals(this._videoUrl, value, StringComparison.Ordinal))
                {
                    return;
                }

                this._videoUrl = value;
                this.RaisePropertyChanged("VideoUrl");
            }
        }
        private IMvxCommand _openChainVideoCommand;

        public IMvxCommand OpenChainVideoCommand
        {
            get
            {
                return this._openChainVideoCommand;
            }
            set
            {
                // Assigning the same command instance again returns here and raises no
                // notification.
                if (Equals(this._openChainVideoCommand, value))
                {
                    return;
                }

                this._openChainVideoCommand = value;
                this.RaisePropertyChanged("OpenChainVideoCommand");
            }
        }
        
        private IMvxAsyncCommand _openMapChainStationCommand;

        public IMvxAsyncCommand OpenMapChainStationCommand
        {
            get
            {
                return this._openMapChainStationCommand;
            }
            set
            {
                if (Equals(this._openMapChainStationCommand, value))
                {
                    return;
                }

                this._openMapChainStationCommand = value;
                this.RaisePropertyChanged("OpenMapChainStationCommand");
            }
        }

        private IMvxAsyncCommand _openChainFAQCommand;

        public IMvxAsyncCommand OpenChainFAQCommand
        {
            get
            {
                return this._openChainFAQCommand;
            }

            set
            {
                if (Equals(this._openChainFAQCommand, value))
                {
                    return;
                }

                this._openChainFAQCommand = value;
                this.RaisePropertyChanged("OpenChainFAQCommand");
            }
        }

        List<BehaviorItemHolder<IBannerMarker>> _listSource;

        public List<BehaviorItemHolder<IBannerMarker>> ListSource
        {
            get { return _listSource; }
            set
            {
                // List<T> does not override Equals, so this is a reference check: changing the
                // items of the current list and assigning it back raises no notification.
                if (Equals(_listSource, value))
                {
                    return;
                }

                _listSource = value;
                // The lambda form takes the property name from the expression itself, unlike the
                // string literals used by the other setters.
                RaisePropertyChanged(() => ListSource);
            }
        }


        #endregion

        public override Tuple<BannerType, string> BannerTuple => App.BannerTuple320x50;

        protected override async Task ObtainAndPrepareDataAsync()
        {
            // FindAll returns a new list holding only the notices with ReleasedChain true. The two
            // server calls are awaited one after the other, not in parallel.
            var releasedChainNotices = (await _serverApiService.Value.GetTruckerInfoNotifications()).FindAll(rc => rc.ReleasedChain == true);
            var currentRoadClosures = await _serverApiService.Value.GetRoadStatusNotifications();
            // Parking markers are built locally rather than fetched from the server.
            var parkingMarkers = TruckParkingCamera.CreateParkingMarkerList(1);
            
            // The order of the AddRange calls sets the list order: released chain notices first,
            // then road closures, then parking markers.
            var holderItems = new List<IBannerMarker>();

            holderItems.AddRange(releasedChainNotices);
            holderItems.AddRange(currentRoadClosures);
            holderItems.AddRange(parkingMarkers);
            
            // Each lambda captures its own model, so selecting a row opens details for that row's
            // item.
            ListSource = holderItems.ConvertAll(model => {
                return new BehaviorItemHolder<IBannerMarker>(model)
                {
                    SelectItemCommand = new MvxAsyncCommand(() => HandleOpenItemDetails((RoadConditionNotification)model))
                };
            });
        }

        private Task HandleOpenItemDetails(RoadConditionNotification itemModel)
        {
            // The notification's Id is the only value passed on to RoadDetailsViewModel.
            return ShowViewModelWithParameters<RoadDetailsViewModel, int>(itemModel.Id);
        }

        private Task HandleOpenMapChainStationCommand()
        {
            // The map helper receives a title and the "&view=chain" string.
            return ShowMapView("Chain of Stations", "&view=chain");
        }

        private Task HandleOpenChainFAQCommand()
        {
            // The page path joins CommonWebViewModel.LocalDataPrefix with the file name
            // trucker_info_faq.html.
            return ShowWebView("Chain FAQ", CommonWebViewModel.LocalDataPrefix + "trucker_info_faq.html");
        }
    }
}
