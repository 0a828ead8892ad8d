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
    /// <summary>
    /// Keeps all members through linking, because bindings reach them only by name.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class InfoViewModel : RoadSpecificViewModelBase
    {
        public InfoViewModel()
        {
            ShowAllLocationsCommand = new MvxCommand(HandleShowAllLocationsCommand);
            OpenGoI70Command = new MvxCommand(HandleOpenGoI70Command);
            OpenMapCommand = new MvxCommand(HandleOpenMapCommand);
            TopBannerClickCommand = new MvxCommand(HandleTopBannerClickCommand);
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<BehaviorItemHolder<RoadConditionNotification>> rl;

        /// <summary>
        /// Slider items, each wrapping a notification together with the handler that opens its
        /// details.
        /// </summary>
        public List<BehaviorItemHolder<RoadConditionNotification>> NotificationModelsList
        {
            get { return rl; }
            set
            {
                if (Equals(rl, value))
                    return;
                rl = value;
                RaisePropertyChanged(() => NotificationModelsList);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<TrafficSegment> rm;

        /// <summary>
        /// Merged forward-direction segments. Neighbours with equal traffic levels are joined into
        /// one.
        /// </summary>
        public List<TrafficSegment> ToTrafficDiagramModel
        {
            get { return rm; }
            set
            {
                if (Equals(rm, value))
                    return;
                rm = value;
                RaisePropertyChanged(() => ToTrafficDiagramModel);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<TrafficSegment> rn;

        /// <summary>
        /// Merged backward-direction segments, built the same way as the forward ones.
        /// </summary>
        public List<TrafficSegment> FromTrafficDiagramModel
        {
            get { return rn; }
            set
            {
                if (Equals(rn, value))
                    return;
                rn = value;
                RaisePropertyChanged(() => FromTrafficDiagramModel);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Legend> ro;

        public List<Legend> ExitsModel
        {
            get { return ro; }
            set
            {
                if (Equals(ro, value))
                    return;
                ro = value;
                RaisePropertyChanged(() => ExitsModel);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string rp;

        public string ForwardTitle
        {
            get { return rp; }
            set
            {
                if (String.Equals(rp, value, StringComparison.Ordinal))
                    return;
                rp = value;
                RaisePropertyChanged(() => ForwardTitle);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string rq;

        public string BackwardTitle
        {
            get { return rq; }
            set
            {
                if (String.Equals(rq, value, StringComparison.Ordinal))
                    return;
                rq = value;
                RaisePropertyChanged(() => BackwardTitle);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<object> rr;

        public List<object> Source
        {
            get { return rr; }
            set
            {
                if (Equals(rr, value))
                    return;
                rr = value;
                RaisePropertyChanged(() => Source);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private IMvxCommand rs;

        public IMvxCommand ShowAllLocationsCommand
        {
            get { return rs; }
            set
            {
                if (Equals(rs, value))
                    return;
                rs = value;
                RaisePropertyChanged(() => ShowAllLocationsCommand);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private IMvxCommand rt;

        public IMvxCommand OpenGoI70Command
        {
            get { return rt; }
            set
            {
                if (Equals(rt, value))
                    return;
                rt = value;
                RaisePropertyChanged(() => OpenGoI70Command);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private IMvxCommand ru;

        public IMvxCommand OpenMapCommand
        {
            get { return ru; }
            set
            {
                if (Equals(ru, value))
                    return;
                ru = value;
                RaisePropertyChanged(() => OpenMapCommand);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private IMvxCommand rv;

        public IMvxCommand TopBannerClickCommand
        {
            get { return rv; }
            set
            {
                if (Equals(rv, value))
                    return;
                rv = value;
                RaisePropertyChanged(() => TopBannerClickCommand);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string rw;

        public string TopBannerUrl
        {
            get { return rw; }
            set
            {
                if (String.Equals(rw, value, StringComparison.Ordinal))
                    return;
                rw = value;
                RaisePropertyChanged(() => TopBannerUrl);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int rx;

        public int TopSliderSecondForWait
        {
            get { return rx; }
            set
            {
                if (rx == value)
                    return;
                rx = value;
                RaisePropertyChanged(() => TopSliderSecondForWait);
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int ry;

        public int BottomSliderSecondForWait
        {
            get { return ry; }
            set
            {
                if (ry == value)
                    return;
                ry = value;
                RaisePropertyChanged(() => BottomSliderSecondForWait);
            }
        }

        /// <summary>
        /// Временно сделаем флаг обновления только при первом отображении.
        /// </summary>
        protected override bool ShoulUpdateOnFocus => false;

        public override Tuple<BannerType, string> BannerTuple => App.BannerTuple320x50;

        /// <summary>
        /// Shows the running app version as a toast on the main thread every time the data is
        /// loaded, including each timed refresh.
        /// </summary>
        protected override async Task ObtainAndPrepareDataAsync()
        {
            InvokeOnMainThread(() => Mvx.Resolve<IPlatform>().ShowToast($"App version: {Mvx.Resolve<IPlatform>().AppVersion}"));

            // Notifications come first, so the top slider fills before the two traffic requests
            // finish.
            var notifications = await GetTopSliderNotifications().ConfigureAwait(false);
            await notifications.NormalizeList().ConfigureAwait(false);
            NotificationModelsList = notifications
                .Select(item => new BehaviorItemHolder<RoadConditionNotification>(item, HandleRoadConditionNotificationSelectItemCommand))
                .ToList();

            // One request returns both directions. Each direction is then normalized separately
            // into its own diagram.
            TrafficDiagramModelNew trafficPerDirections = await _serverApiService.Value.GetTrafficDiagramNew(RoadName).ConfigureAwait(false);
            // The forward normalization starts here and is awaited on the next line. The backward
            // normalization starts only after the forward one has finished, so the two run in
            // sequence.
            var a = Normalize(trafficPerDirections.ForwardTrafficLevels).ConfigureAwait(false);

            ToTrafficDiagramModel = await a;
            FromTrafficDiagramModel = await Normalize(trafficPerDirections.BackWardTrafficLevels).ConfigureAwait(false);
        }

        private void HandleTopBannerClickCommand()
        {
            Mvx.Resolve<IPlatform>().ShowToast("Not implemented yet..");
        }

        /// <summary>
        /// Turns seconds into milliseconds, for example 5 becomes 5000.
        /// </summary>
        private int FromSecondsToMilliSeconds(int seconds)
        {
            return seconds * 1000;
        }

        private void HandleFavoritesSelectItemCommand(IdDescriptionListItem itemModel)
        {
            ShowViewModel<LocationDetailsViewModelRedesigned>(new { itemId = itemModel.Id });
        }

        /// <summary>
        /// The selected notification's Id is the only thing passed to the details screen.
        /// </summary>
        private Task HandleRoadConditionNotificationSelectItemCommand(RoadConditionNotification item) =>
            ShowViewModelWithParameters<RoadDetailsViewModel, int>(item.Id);

        private void HandleShowAllLocationsCommand()
        {
            ShowViewModel<LocationsListViewModel>();
        }

        private void HandleOpenGoI70Command()
        {
            ShowWebView("Corridor Partners", "https://corridor-partners.example/mobile");
        }

        private void HandleOpenMapCommand()
        {
            // The empty second argument opens the map without a specific address.
            ShowMapView("Colorado Roads", string.Empty);
        }

        /// <summary>
        /// Метод нормализует полученные с сервера данные - объединяет одинаковые соседние элементы
        /// </summary>
        /// <param name="inputList">Результат с сервера</param>
        /// <returns>Преобразованный список для отображения</returns>
        private static Task<List<TrafficSegment>> Normalize(List<TrafficSegment> inputList)
        {
            // Runs on the thread pool so that merging long segment lists does not block the
            // caller.
            return Task.Run(() =>
            {
                // A single segment has no neighbour to merge with, so the input list itself is
                // returned rather than a copy.
                if (inputList.Count == 1)
                    return inputList;

                var resultList = new List<TrafficSegment>();
                // Pairs every segment with the one after it. Four segments give three pairs:
                // (0,1), (1,2), (2,3).
                var zipList = inputList.Zip(inputList.Skip(1), Tuple.Create).ToList();
                zipList.ForEach(
                    (pair, i) =>
                    {
                        // Invariant: the last item in resultList always carries the level of
                        // pair.Item1. That is why equal levels can simply stretch that item.
                        if (pair.Item1.TrafficLevel == pair.Item2.TrafficLevel)
                        {
                            var last = resultList.LastOrDefault();
                            // Equal levels with nothing collected yet can only happen on the first
                            // pair. The new item then covers both segments.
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
                                // Stretches the current run. For levels A(0–20), A(20–50),
                                // B(50–100), the first pair yields A(0–50) and the second adds
                                // B(50–100).
                                last.EndPercent = pair.Item2.EndPercent;
                            }
                        }
                        else
                        {
                            // On the first pair the leading segment is not in the list yet, so it
                            // is added before its neighbour.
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

                            // Every change of level starts a new item, which later equal pairs may
                            // stretch.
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
        /// Holds the refresh subscription so a later resume or destroy can stop it.
        /// </summary>
        private IDisposable timerHandle;

        public override void OnResume()
        {
            base.OnResume();

            // Drops any earlier timer so repeated resumes never run overlapping refresh loops.
            timerHandle?.Dispose();

            // Reloads everything every 120 seconds on a pool thread. The first tick comes two
            // minutes after resume, not immediately.
            timerHandle = Observable.Interval(TimeSpan.FromSeconds(120), Scheduler.Default)
                .SubscribeOn(Scheduler.CurrentThread)
                .Subscribe(can => ObtainAndPrepareData());
        }

        /// <summary>
        /// Stops the periodic reload before base teardown so no refresh runs against a destroyed
        /// view model.
        /// </summary>
        public override void OnDestroy()
        {
            timerHandle?.Dispose();
            base.OnDestroy();
        }

        private Task<List<RoadConditionNotification>> GetTopSliderNotifications()
        {
            return _serverApiService.Value.GetTopSliderNotifications(RoadName);
        }
    }
}
