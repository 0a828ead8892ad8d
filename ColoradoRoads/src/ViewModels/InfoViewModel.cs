/*
 * Drives the road information screen. ObtainAndPrepareDataAsync loads the top slider notifications
 * and the two-direction traffic diagram for RoadName. Each notification becomes a selectable item
 * that opens road details, and adjacent traffic segments with the same level are merged before
 * binding. Resuming the screen starts a two-minute timer that reloads the data through the base
 * class, and destroying the screen stops that timer. Every bindable property uses a backing field
 * plus a setter that raises a change notification only when the value differs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ColoradoRoads.Api.New;
using ColoradoRoads.Enums;
using ColoradoRoads.Models;
using ColoradoRoads.Platform;
using TeldaTro.Plugins.Utils;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Json;
using MvvmCross.Platform;

namespace ColoradoRoads.ViewModels
{
    [Preserve(AllMembers = true)]
    public class InfoViewModel : RoadSpecificViewModelBase
    {
        /// <summary>
        /// All four commands are created once here, so bindings see non-null commands from the
        /// start. Each command wraps one of the private handlers below.
        /// </summary>
        public InfoViewModel()
        {
            ShowAllLocationsCommand = new MvxCommand(HandleShowAllLocationsCommand);
            OpenGoI70Command = new MvxCommand(HandleOpenGoI70Command);
            OpenMapCommand = new MvxCommand(HandleOpenMapCommand);
            TopBannerClickCommand = new MvxCommand(HandleTopBannerClickCommand);
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<BehaviorItemHolder<RoadConditionNotification>> notificationModelsList;

        /// <summary>
        /// Each holder pairs a notification with the handler that opens its road details when the
        /// item is selected.
        /// </summary>
        public List<BehaviorItemHolder<RoadConditionNotification>> NotificationModelsList
        {
            get { return notificationModelsList; }
            set
            {
                // Equals on two lists compares references. Assigning a new list with the same
                // contents still raises the notification, while reassigning the same instance does
                // not.
                if (Equals(notificationModelsList, value))
                    return;
                notificationModelsList = value;
                RaisePropertyChanged(() => NotificationModelsList);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<TrafficSegment> toTrafficDiagramModel;

        /// <summary>
        /// Forward-direction traffic bar, already merged by Normalize so that no two neighbouring
        /// segments share a traffic level.
        /// </summary>
        public List<TrafficSegment> ToTrafficDiagramModel
        {
            get { return toTrafficDiagramModel; }
            set
            {
                if (Equals(toTrafficDiagramModel, value))
                    return;
                toTrafficDiagramModel = value;
                RaisePropertyChanged(() => ToTrafficDiagramModel);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<TrafficSegment> fromTrafficDiagramModel;

        /// <summary>
        /// Backward-direction counterpart of ToTrafficDiagramModel, filled from
        /// BackWardTrafficLevels.
        /// </summary>
        public List<TrafficSegment> FromTrafficDiagramModel
        {
            get { return fromTrafficDiagramModel; }
            set
            {
                if (Equals(fromTrafficDiagramModel, value))
                    return;
                fromTrafficDiagramModel = value;
                RaisePropertyChanged(() => FromTrafficDiagramModel);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Legend> exitsModel;

        public List<Legend> ExitsModel
        {
            get { return exitsModel; }
            set
            {
                if (Equals(exitsModel, value))
                    return;
                exitsModel = value;
                RaisePropertyChanged(() => ExitsModel);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string forwardTitle;

        public string ForwardTitle
        {
            get { return forwardTitle; }
            set
            {
                // Titles compare ordinally, so a change in letter case alone counts as a new value
                // and raises the notification.
                if (String.Equals(forwardTitle, value, StringComparison.Ordinal))
                    return;
                forwardTitle = value;
                RaisePropertyChanged(() => ForwardTitle);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string backwardTitle;

        public string BackwardTitle
        {
            get { return backwardTitle; }
            set
            {
                if (String.Equals(backwardTitle, value, StringComparison.Ordinal))
                    return;
                backwardTitle = value;
                RaisePropertyChanged(() => BackwardTitle);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<object> source;

        public List<object> Source
        {
            get { return source; }
            set
            {
                if (Equals(source, value))
                    return;
                source = value;
                RaisePropertyChanged(() => Source);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private IMvxCommand showAllLocationsCommand;

        public IMvxCommand ShowAllLocationsCommand
        {
            get { return showAllLocationsCommand; }
            set
            {
                if (Equals(showAllLocationsCommand, value))
                    return;
                showAllLocationsCommand = value;
                RaisePropertyChanged(() => ShowAllLocationsCommand);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private IMvxCommand openGoI70Command;

        public IMvxCommand OpenGoI70Command
        {
            get { return openGoI70Command; }
            set
            {
                if (Equals(openGoI70Command, value))
                    return;
                openGoI70Command = value;
                RaisePropertyChanged(() => OpenGoI70Command);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private IMvxCommand openMapCommand;

        public IMvxCommand OpenMapCommand
        {
            get { return openMapCommand; }
            set
            {
                if (Equals(openMapCommand, value))
                    return;
                openMapCommand = value;
                RaisePropertyChanged(() => OpenMapCommand);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private IMvxCommand topBannerClickCommand;

        public IMvxCommand TopBannerClickCommand
        {
            get { return topBannerClickCommand; }
            set
            {
                if (Equals(topBannerClickCommand, value))
                    return;
                topBannerClickCommand = value;
                RaisePropertyChanged(() => TopBannerClickCommand);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string topBannerUrl;

        public string TopBannerUrl
        {
            get { return topBannerUrl; }
            set
            {
                if (String.Equals(topBannerUrl, value, StringComparison.Ordinal))
                    return;
                topBannerUrl = value;
                RaisePropertyChanged(() => TopBannerUrl);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int topSliderSecondForWait;

        public int TopSliderSecondForWait
        {
            get { return topSliderSecondForWait; }
            set
            {
                if (topSliderSecondForWait == value)
                    return;
                topSliderSecondForWait = value;
                RaisePropertyChanged(() => TopSliderSecondForWait);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int bottomSliderSecondForWait;

        public int BottomSliderSecondForWait
        {
            get { return bottomSliderSecondForWait; }
            set
            {
                if (bottomSliderSecondForWait == value)
                    return;
                bottomSliderSecondForWait = value;
                RaisePropertyChanged(() => BottomSliderSecondForWait);
            }
        }

        /// <summary>
        /// Временно сделаем флаг обновления только при первом отображении.
        /// </summary>
        protected override bool ShoulUpdateOnFocus => false;

        /// <summary>
        /// Takes the 320x50 banner description from App, the same one RoadWorkDetailsViewModel
        /// uses.
        /// </summary>
        public override Tuple<BannerType, string> BannerTuple => App.BannerTuple320x50;

        /// <summary>
        /// Runs in a fixed order: version toast, then notifications, then traffic diagram. Every
        /// await uses ConfigureAwait(false), so after the first one the property setters may run on
        /// a thread-pool thread rather than the UI thread.
        /// </summary>
        protected override async Task ObtainAndPrepareDataAsync()
        {
            // Showing a toast is a UI action, so it goes through InvokeOnMainThread.
            InvokeOnMainThread(() => Mvx.Resolve<IPlatform>().ShowToast($"App version: {Mvx.Resolve<IPlatform>().AppVersion}"));

            var notifications = await GetTopSliderNotifications().ConfigureAwait(false);
            // The return value is discarded, and the projection below reads the same notifications
            // list once this finishes.
            await notifications.NormalizeList().ConfigureAwait(false);
            // Every notification becomes a BehaviorItemHolder whose selection handler opens
            // RoadDetailsViewModel with that notification's Id.
            NotificationModelsList = notifications
                .Select(item => new BehaviorItemHolder<RoadConditionNotification>(item, HandleRoadConditionNotificationSelectItemCommand))
                .ToList();

            // One request returns both directions' segment lists for the current RoadName.
            TrafficDiagramModelNew trafficPerDirections = await _serverApiService.Value.GetTrafficDiagramNew(RoadName).ConfigureAwait(false);
            // The backward normalization starts only after the forward one has finished, so the two
            // run in sequence.
            ToTrafficDiagramModel = await Normalize(trafficPerDirections.ForwardTrafficLevels).ConfigureAwait(false);
            FromTrafficDiagramModel = await Normalize(trafficPerDirections.BackWardTrafficLevels).ConfigureAwait(false);
        }

        private void HandleTopBannerClickCommand()
        {
            Mvx.Resolve<IPlatform>().ShowToast("Not implemented yet..");
        }

        private int FromSecondsToMilliSeconds(int seconds)
        {
            return seconds * 1000;
        }

        private void HandleFavoritesSelectItemCommand(IdDescriptionListItem itemModel)
        {
            ShowViewModel<LocationDetailsViewModelRedesigned>(new { itemId = itemModel.Id });
        }

        /// <summary>
        /// Passes only the notification's Id, so RoadDetailsViewModel receives an int and not the
        /// notification object.
        /// </summary>
        private Task HandleRoadConditionNotificationSelectItemCommand(RoadConditionNotification item) =>
            ShowViewModelWithParameters<RoadDetailsViewModel, int>(item.Id);

        private void HandleShowAllLocationsCommand()
        {
            ShowViewModel<LocationsListViewModel>();
        }

        /// <summary>
        /// Opens an in-app web view with a fixed title and address.
        /// </summary>
        private void HandleOpenGoI70Command()
        {
            ShowWebView("Corridor Partners", "https://corridor-partners.example/mobile");
        }

        private void HandleOpenMapCommand()
        {
            ShowMapView("Colorado Roads", string.Empty);
        }

        /// <summary>
        /// Метод нормализует полученные с сервера данные - объединяет одинаковые соседние элементы
        /// </summary>
        /// <param name="inputList">Результат с сервера</param>
        /// <returns>Преобразованный список для отображения</returns>
        private static Task<List<TrafficSegment>> Normalize(List<TrafficSegment> inputList)
        {
            // The merge runs on the thread pool. It builds new segment objects and never changes
            // the input ones, except that a single-segment list comes back as the same instance.
            return Task.Run(() =>
            {
                if (inputList.Count == 1)
                    return inputList;

                // An empty input reaches here with no pairs and yields a new empty list. Example:
                // levels A,A,B,B over 0-25, 25-50, 50-75 and 75-100 first add (0-50,A), then add
                // (50-75,B) for the second pair, and the third pair extends that to 100, giving
                // (0-50,A),(50-100,B).
                var resultList = new List<TrafficSegment>();
                // Pairs each segment with its successor, so s0..s3 give (s0,s1), (s1,s2) and
                // (s2,s3). ForEach also hands the pair index i to the lambda.
                var zipList = inputList.Zip(inputList.Skip(1), Tuple.Create).ToList();
                zipList.ForEach(
                    (pair, i) =>
                    {
                        // After each pair, the last result segment ends where pair.Item2 ends and
                        // carries its level. An equal pair can therefore extend it, and no two
                        // neighbours in the result share a level.
                        if (pair.Item1.TrafficLevel == pair.Item2.TrafficLevel)
                        {
                            var last = resultList.LastOrDefault();
                            // last is null only when the very first pair matches, and then one
                            // segment spanning both is started.
                            if (last == null)
                            {
                                resultList.Add(
                                    new TrafficSegment
                                    {
                                        StartPercent = pair.Item1.StartPercent,
                                        EndPercent = pair.Item2.EndPercent,
                                        TrafficLevel = pair.Item1.TrafficLevel
                                    });
                            }
                            else
                            {
                                last.EndPercent = pair.Item2.EndPercent;
                            }
                        }
                        else
                        {
                            // Only in the first pair is Item1 not yet covered by the result, so it
                            // is copied before Item2. In later pairs the last result segment
                            // already covers Item1.
                            if (i == 0)
                            {
                                resultList.Add(
                                    new TrafficSegment
                                    {
                                        StartPercent = pair.Item1.StartPercent,
                                        EndPercent = pair.Item1.EndPercent,
                                        TrafficLevel = pair.Item1.TrafficLevel
                                    });
                            }

                            resultList.Add(
                                new TrafficSegment
                                {
                                    StartPercent = pair.Item2.StartPercent,
                                    EndPercent = pair.Item2.EndPercent,
                                    TrafficLevel = pair.Item2.TrafficLevel
                                });
                        }
                    });
                return resultList;
            });
        }

        /// <summary>
        /// Holds the refresh subscription so it can be replaced on each resume and released on
        /// destroy.
        /// </summary>
        private IDisposable timerHandle;

        public override void OnResume()
        {
            base.OnResume();

            // Disposing the earlier subscription first keeps repeated resumes from stacking
            // several timers.
            timerHandle?.Dispose();

            // The first reload comes 120 seconds after resume, not immediately. Ticks are produced
            // on Scheduler.Default, and each one calls the base class's ObtainAndPrepareData while
            // ignoring the tick value.
            timerHandle = Observable.Interval(TimeSpan.FromSeconds(120), Scheduler.Default)
                .SubscribeOn(Scheduler.CurrentThread)
                .Subscribe(tick => ObtainAndPrepareData());
        }

        public override void OnDestroy()
        {
            // Disposing before base.OnDestroy stops any further tick callbacks for this screen.
            timerHandle?.Dispose();
            base.OnDestroy();
        }

        /// <summary>
        /// Uses the same RoadName filter as the traffic diagram request.
        /// </summary>
        private Task<List<RoadConditionNotification>> GetTopSliderNotifications()
        {
            return _serverApiService.Value.GetTopSliderNotifications(RoadName);
        }
    }
}
