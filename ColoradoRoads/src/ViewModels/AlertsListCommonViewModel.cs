/*
 * Loads one of seven alert lists, chosen by the integer InitData matched against Pages values, and
 * exposes it as ListSource with a matching ScreenTitle. ObtainAndPrepareDataAsync sets the title,
 * awaits the matching server call, then hands the result to Normalize together with a selection
 * callback, so each list entry carries its own navigation action. Road restrictions, incidents,
 * ramp closures and major events open RoadDetailsViewModel with the item Id. Cameras pass the
 * whole item to CameraListDetailsViewModel, and news items are copied into a new model for
 * BRINODEXNewViewModel. Any other InitData throws.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using ColoradoRoads.Api;
using MvvmCross.Core.ViewModels;
using ColoradoRoads.Enums;
using ColoradoRoads.Interfaces;
using ColoradoRoads.Messages;
using ColoradoRoads.Models;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using MvvmCross.Plugins.Json;
using MvvmCross.Plugins.Messenger;

namespace ColoradoRoads.ViewModels
{
    [Preserve(AllMembers = true)]
    public class AlertsListCommonViewModel : ViewModelBase<Int32>
    {
        public AlertsListCommonViewModel()
        {
        }

        #region Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _screenTitle;
        public string ScreenTitle
        {
            get { return _screenTitle; }
            set
            {
                // string.Equals compares by value, so assigning the same title raises no
                // PropertyChanged event.
                if (string.Equals(_screenTitle, value))
                    return;
                _screenTitle = value;
                RaisePropertyChanged("ScreenTitle");
            }
        }

        /// <summary>
        /// Returns the shared App.BannerTuple320x50 value as this screen's banner setting.
        /// </summary>
        public override Tuple<BannerType, string> BannerTuple => App.BannerTuple320x50;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<BehaviorItemHolder<IBannerMarker>> _listSource;
        public List<BehaviorItemHolder<IBannerMarker>> ListSource
        {
            get { return _listSource; }
            set
            {
                // Equals on a List compares references, so a different list instance notifies the
                // view even when it holds the same items.
                if (Equals(_listSource, value))
                    return;
                _listSource = value;
                RaisePropertyChanged("ListSource");
            }
        }

        #endregion

        #region Protected Methods

        protected override async Task ObtainAndPrepareDataAsync()
        {
            // InitData is an int, so each case casts a Pages member to int to match it; the title
            // is set before the await, so it changes before the data arrives.
            switch (InitData)
            {
                case (int)Pages.RoadConstructions:
                    {
                        ScreenTitle = "Road Restrictions";
                        var roadNotification = await _serverApiService.Value.GetRoadConstructionsEventsAsync();
                        // Selecting an item navigates to RoadDetailsViewModel with that item's Id,
                        // so an item with Id 42 opens details for 42.
                        ListSource = roadNotification.Normalize((itemModel) =>
                        {
                            ShowViewModelWithParameters<RoadDetailsViewModel, Int32>(itemModel.Id);
                        });
                        break;
                    }
                case (int)Pages.IncidentList:
                    {
                        ScreenTitle = "Incidents";
                        var roadNotification = await _serverApiService.Value.GetIncidentsEventsAsync();
                        ListSource = roadNotification.Normalize((itemModel) =>
                        {
                            ShowViewModelWithParameters<RoadDetailsViewModel, Int32>(itemModel.Id);
                        });
                        break;
                    }
                case (int)Pages.RampClosureList:
                    {
                        ScreenTitle = "Ramp Closures";
                        var roadNotification = await _serverApiService.Value.GetRampClosuresEventsAsync();
                        ListSource = roadNotification.Normalize((itemModel) =>
                        {
                            ShowViewModelWithParameters<RoadDetailsViewModel, Int32>(itemModel.Id);
                        });
                        break;
                    }
                case (int)Pages.MajorEvents:
                    {
                        ScreenTitle = "Major Events";
                        var roadNotification = await _serverApiService.Value.GetMajorEventsAsync();
                        ListSource = roadNotification.Normalize((itemModel) =>
                        {
                            ShowViewModelWithParameters<RoadDetailsViewModel, Int32>(itemModel.Id);
                        });
                        break;
                    }
                case (int)Pages.CDOTnews:
                    {
                        ScreenTitle = "Brinodex News";
                        // The helper already returns a List<RoadConditionNotification>, so the
                        // generic handler can be passed as a method group with TModel fixed to the
                        // base type.
                        var roadNotification = await GetBRINODEXNotifications();
                        ListSource = roadNotification.Normalize(HandleBrinodexNewsSelectedCommand<RoadConditionNotification>);
                        break;
                    }
                case (int)Pages.CameraList:
                    {
                        ScreenTitle = "Cameras";
                        var roadNotification = await _serverApiService.Value.GetCameraEventsAsync();
                        ListSource = roadNotification.Normalize((itemModel) =>
                        {
                            // The explicit cast requires each camera item to be a
                            // CameraListItemModel at run time; any other type throws
                            // InvalidCastException.
                            ShowViewModelWithParameters<CameraListDetailsViewModel, CameraListItemModel>((CameraListItemModel)itemModel);
                        });
                        break;
                    }
                case (int)Pages.TwitterFeedList:
                    {
                        ScreenTitle = "Twitter Feed";

                        var roadNotification = await GetTwitterFeedNotifications();
                        ListSource = roadNotification.Normalize(HandleTwitterFeedSelectedCommand);
                        break;
                    }
                default:
                    // Any InitData outside the seven handled pages ends loading with this
                    // exception, and ListSource is left unchanged.
                    throw new ArgumentOutOfRangeException(nameof(InitData));
            }
        }

        #endregion

        #region Command Handlers

        Task HandleRoadConstructionSelectedCommand(RoadConditionNotification itemModel) => ShowViewModelWithParameters<RoadDetailsViewModel, Int32>(itemModel.Id);

        Task HandleItemSelectedCommand(RoadConditionNotification itemModel) => ShowViewModelWithParameters<RoadDetailsViewModel, Int32>(itemModel.Id);

        Task HandleBrinodexNewsSelectedCommand<TModel>(TModel itemModel)where TModel : RoadConditionNotification
        {
            // The as cast yields the news-specific model; its Icon, Date, Title and Description
            // are copied into a new instance, which is what the next view model receives.
            var model = itemModel as BRINODEXNewItemModel;
            return ShowViewModelWithParameters<BRINODEXNewViewModel, BRINODEXNewItemModel>(new BRINODEXNewItemModel()
            {
                Icon = model.Icon,
                Date = model.Date,
                Title = model.Title,
                Description = model.Description
            });
        }

        Task HandleTwitterFeedSelectedCommand(RoadConditionNotification itemModel)
        {
            return Task.Run(() =>
            {
                
            });
        }
        #endregion

        #region Helpers

        async Task<List<RoadConditionNotification>> GetBRINODEXNotifications()
        {
            // Cast converts the server's news items to the base notification type and ToList
            // materialises them; Cast throws if an element is not a RoadConditionNotification.
            return (await _serverApiService.Value.GetCDOTnews()).Cast<RoadConditionNotification>().ToList();
        }

        async Task<List<RoadConditionNotification>> GetTwitterFeedNotifications()
        {
            // Same conversion for Twitter feed items, so HandleTwitterFeedSelectedCommand can
            // serve as their callback.
            return (await _serverApiService.Value.GetTwitterFeeds()).Cast<RoadConditionNotification>().ToList();
        }

        #endregion
    }
}
