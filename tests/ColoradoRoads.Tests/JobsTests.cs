using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using ColoradoRoads.Api;
using ColoradoRoads.Enums;
using ColoradoRoads.Models;
using ColoradoRoads.ViewModels;
using CRoadsModels.Models;
using MvvmCross.Core.ViewModels;
using Xunit;
using I70 = ColoradoRoads.ViewModels.I70;

namespace ColoradoRoads.Tests
{
    /// <summary>
    /// One test a job, each through App's own wiring against the road-information stand-in.
    /// </summary>
    public sealed class JobsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so each test gets its own
        /// TestApp, and Dispose tears it down afterwards.
        /// </summary>
        private readonly TestApp _app = new TestApp();

        public void Dispose() => _app.Dispose();

        /// <summary>
        /// An async command is awaited through ExecuteAsync, so any screen it opens is recorded
        /// before the test looks for it. A plain ICommand runs synchronously and counts as done at
        /// once.
        /// </summary>
        private static Task Run(ICommand command, object parameter = null)
        {
            var asyncCommand = command as IMvxAsyncCommand;
            if (asyncCommand != null)
                return asyncCommand.ExecuteAsync(parameter);
            command.Execute(parameter);
            return Task.CompletedTask;
        }

        [Fact]
        public async Task InfoTabShowsNormalizedNotificationsAndMergedDiagrams()
        {
            var info = _app.Open<InfoViewModel, string>("I-70");
            // Loading must be over and the second diagram set before the tab is checked.
            await TestApp.Until(() => !info.IsBusy && info.FromTrafficDiagramModel != null);

            // Opening the Info tab also shows the app version as a toast.
            Assert.Contains(_app.Toasts, toast => toast == "App version: 1.0");
            Assert.All(info.NotificationModelsList, holder => Assert.StartsWith("res:", holder.DataModel.Icon));
            // The slider must list the same notifications as the API, in the same order.
            Assert.Equal((await _app.Api.GetTopSliderNotifications("I-70")).Select(n => n.Id), info.NotificationModelsList.Select(h => h.DataModel.Id));
            var raw = await _app.Api.GetTrafficDiagramNew("I-70");
            foreach (var merged in new[] { info.ToTrafficDiagramModel, info.FromTrafficDiagramModel })
            {
                // Each merged diagram must still cover 0 to 100 percent, with no two neighbours at
                // the same traffic level. This is the merge rule of CoreRulesTests, applied to the
                // server's data.
                Assert.Equal(0, merged.First().StartPercent);
                Assert.Equal(100, merged.Last().EndPercent);
                Assert.All(merged.Zip(merged.Skip(1), Tuple.Create), pair => Assert.NotEqual(pair.Item1.TrafficLevel, pair.Item2.TrafficLevel));
            }
            // Fewer segments than the raw forward levels proves at least one merge took place on
            // real data.
            Assert.True(info.ToTrafficDiagramModel.Count < raw.ForwardTrafficLevels.Count);

            await Run(info.NotificationModelsList[0].SelectItemCommand);
            // Selecting a notification opens road details with that notification's id as its init
            // data.
            Assert.Equal(info.NotificationModelsList[0].DataModel.Id, _app.Last<RoadDetailsViewModel>().InitData);
        }

        [Fact]
        public async Task RoadWorkTabNumbersAndColoursExits()
        {
            var roadWorks = _app.Open<RoadWorksViewModel, string>("I-70");
            // The count of 2 waits for both directions of road work to arrive.
            await TestApp.Until(() => !roadWorks.IsBusy && roadWorks.DirectionSegmentItemsHolderCollection.Count == 2);

            // Flattened from directions to segment holders, then to the stickers drawn along each
            // segment.
            var stickers = roadWorks.DirectionSegmentItemsHolderCollection.SelectMany(d => d).SelectMany(h => h.DataModel.Items).ToList();
            var exits = stickers.OfType<I70.ExitSticker>().ToList();
            Assert.Contains(stickers, s => s is I70.AlertSticker);
            Assert.All(exits, exit =>
            {
                Assert.StartsWith("Exit ", exit.Number);
                Assert.Matches("^http://[^/]+/images/cam", exit.CameraImageUrl);
                // Expected speed bar bucket: 0 gives 0, 1 to 24 gives 1, 25 to 40 gives 2, 41 to
                // 60 gives 3, and 61 or more gives 4. For example, a speed of 30 gives
                // "bg_speed_bar_2".
                var level = exit.Speed == 0 ? 0 : exit.Speed < 25 ? 1 : exit.Speed < 41 ? 2 : exit.Speed < 61 ? 3 : 4;
                Assert.Equal($"bg_speed_bar_{level}", exit.SpeedBar.BackgroundResource);
            });
            Assert.Equal(5, exits.Select(e => e.SpeedBar.BackgroundResource).Distinct().Count());

            var segment = roadWorks.DirectionSegmentItemsHolderCollection[0][0];
            // The SelectedItem command takes the segment holder as its parameter.
            await Run(roadWorks.SelectedItem, segment);
            var details = _app.Last<RoadWorkDetailsViewModel>();
            await TestApp.Until(() => details.Stickers != null);
            Assert.Equal(segment.DataModel.Title, details.Title);
        }

        [Fact]
        public async Task FavoritesTabListsStoredIdsAndRemovesThem()
        {
            // Seeds two favourite ids in the stored '|'-joined form before the tab reads them.
            _app.Settings.AddOrUpdateValue("FavLocationIds", "2|4");
            var favorites = _app.Open<FavoritesViewModel, string>("I-25");
            await TestApp.Until(() => favorites.FavoriteLocationsList.Count == 2);
            // Names come back in the stored id order, 2 then 4.
            Assert.Equal(new[] { "Elk Meadow", "Cedar Bluff" }, favorites.FavoriteLocationsList.Select(h => h.DataModel.Name));

            await Run(favorites.FavoriteLocationsList[0].RemoveCommand);
            await TestApp.Until(() => favorites.FavoriteLocationsList.Count == 1);
            // Removing the first favourite (id 2) rewrites the setting to hold only "4".
            Assert.Equal("4", _app.Settings.GetValue<string>("FavLocationIds"));

            await Run(favorites.FavoriteLocationsList[0].SelectItemCommand);
            // The location id is passed on as an int, not as the stored string.
            Assert.Equal(4, _app.Last<LocationDetailsViewModelRedesigned>().InitData);
        }

        [Fact]
        public async Task LocationDetailsLoadsAndTogglesFavourite()
        {
            var details = _app.Open<LocationDetailsViewModelRedesigned, int>(2);
            await TestApp.Until(() => !details.IsBusy && details.DataModel != null);
            Assert.Equal("Elk Meadow", details.Title);
            // The seed is empty for every test, so location 2 starts out as not a favourite.
            Assert.False(details.IsFavorite);

            await details.FavoriteCommand.ExecuteAsync();
            Assert.True(details.IsFavorite);
            // Toggling on stores the id in the same setting that the Favorites tab reads.
            Assert.Equal("2", _app.Settings.GetValue<string>("FavLocationIds"));

            await details.ShowHistoryCommand.ExecuteAsync();
            var history = _app.Last<HistoricalViewModel>();
            await TestApp.Until(() => history.ChartModel != null);
            // History opens for the same location id as the details screen.
            Assert.Equal(2, history.InitData);
        }

        [Fact]
        public async Task InfoTabOpensAllLocationsTheCorridorPageAndTheMap()
        {
            var info = _app.Open<InfoViewModel, string>("I-70");
            info.ShowAllLocationsCommand.Execute();
            var list = _app.Last<LocationsListViewModel>();
            await TestApp.Until(() => list.LocationsList != null);
            // The list must hold every location from the API, in API order.
            Assert.Equal((await _app.Api.GetLocations()).Select(l => l.Id), list.LocationsList.Select(h => ((LocationShortListItemModel)h.DataModel).Id));

            await Run(list.LocationsList[3].SelectItemCommand);
            // The fourth listed location must open details with id 3.
            Assert.Equal(3, _app.Last<LocationDetailsViewModelRedesigned>().InitData);

            info.OpenGoI70Command.Execute();
            var corridor = _app.Last<CommonWebViewModel>();
            // Each command opens its own CommonWebViewModel, so Last is read after each one to
            // keep the two apart.
            info.OpenMapCommand.Execute();
            var map = _app.Last<CommonWebViewModel>();
            await TestApp.Until(() => corridor.PageUrl != null && map.PageUrl != null);
            Assert.Equal(new[] { "Corridor Partners", "https://corridor-partners.example/mobile" }, new[] { corridor.Title, corridor.PageUrl });
            // The map page is given as a URL with the mobile flag set.
            Assert.Equal(new[] { "Colorado Roads", "https://m.roadportal.example/map?mobile=true" }, new[] { map.Title, map.PageUrl });
        }

        [Fact]
        public async Task MenuOpensI25TravelInfoWhoseTabsLoadI25Only()
        {
            await Run(_app.Open<MenuViewModel>().MenuItems[1].SelectItemCommand);
            // The container's RoadName is what it would pass on to its tabs, so the tabs are
            // opened here with that name.
            var road = _app.Last<I25ContainerViewModel>().RoadName;
            var info = _app.Open<InfoViewModel, string>(road);
            var roadWorks = _app.Open<RoadWorksViewModel, string>(road);
            await TestApp.Until(() => info.NotificationModelsList != null && roadWorks.DirectionSegmentItemsHolderCollection.Count == 2);

            Assert.Equal((await _app.Api.GetTopSliderNotifications("I-25")).Select(n => n.Id), info.NotificationModelsList.Select(h => h.DataModel.Id));
            // Road work titles, direction by direction, must match the API's I-25 data, so the
            // tabs asked for I-25 and not the default I-70.
            Assert.Equal((await _app.Api.GetRoadWorks("I-25")).SelectMany(d => d.Segments).Select(segment => segment.Title),
                roadWorks.DirectionSegmentItemsHolderCollection.SelectMany(d => d).Select(h => h.DataModel.Title));
        }

        [Fact]
        public async Task RoadDetailsShowsTheNotificationAndItsMap()
        {
            var details = _app.Open<RoadDetailsViewModel, int>(13);
            await TestApp.Until(() => details.DataModel != null);
            // Notification 13 is a closure, so its icon is normalized to the closed resource.
            Assert.Equal("res:ic_closed", details.DataModel.Icon);
            Assert.Equal("I-70", details.DataModel.RoadName);

            details.MapImageClickCommand.Execute();
            var map = _app.Last<CommonWebViewModel>();
            await TestApp.Until(() => map.PageUrl != null);
            // The map page URL ends with the notification's own coordinates, appended as lat and
            // lon.
            Assert.EndsWith($"&lat={details.DataModel.Location.Latitude}&lon={details.DataModel.Location.Longitude}", map.PageUrl);
        }

        [Fact]
        public async Task MenuOpensEveryScreenAndTheAlertDetails()
        {
            var menu = _app.Open<MenuViewModel>();
            foreach (var item in menu.MenuItems.Take(5))
            {
                await Run(item.SelectItemCommand);
            }
            // Skip(1) passes over the menu itself, the first screen shown. The third and fourth
            // items both open travel time summaries.
            Assert.Equal(new[] { typeof(I70ContainerViewModel), typeof(I25ContainerViewModel), typeof(TravelTimeSummaryViewModel), typeof(TravelTimeSummaryViewModel), typeof(TruckerInfoViewModel) },
                _app.Shown.Skip(1).Select(screen => screen.GetType()));
            // The two summaries differ only in their road, I-70 then I-25.
            Assert.Equal(new[] { "I-70", "I-25" }, _app.Shown.OfType<TravelTimeSummaryViewModel>().Select(summary => summary.InitData));

            foreach (var page in Enum.GetValues(typeof(Pages)).Cast<Pages>())
            {
                // The list items follow the Pages enum: the item for page value n is expected at
                // menu index 5 + n.
                var item = menu.MenuItems[5 + (int)page];
                await Run(item.SelectItemCommand);
                var alerts = _app.Last<AlertsListCommonViewModel>();
                await TestApp.Until(() => !alerts.IsBusy && alerts.ListSource != null);
                // The page name is the failure message, so a failing page can be told apart.
                Assert.True(alerts.ListSource.Count >= 2, page.ToString());
                Assert.Equal(item.DataModel.Description, alerts.ScreenTitle);
                if (page == Pages.MajorEvents)
                    Assert.All(alerts.ListSource, holder => Assert.Equal("Planned Event", ((RoadConditionNotification)holder.DataModel).Type));

                var shown = _app.Shown.Count;
                await Run(alerts.ListSource[0].SelectItemCommand);
                // SingleOrDefault takes the one screen shown by the selection, or null when
                // nothing opened, and fails if more than one did.
                var opened = _app.Shown.Skip(shown).SingleOrDefault();
                switch (page)
                {
                    case Pages.CDOTnews:
                        Assert.IsType<BRINODEXNewViewModel>(opened);
                        break;
                    case Pages.CameraList:
                        var camera = Assert.IsType<CameraListDetailsViewModel>(opened);
                        await TestApp.Until(() => camera.ImageUrl != null);
                        Assert.Equal(((CameraListItemModel)alerts.ListSource[0].DataModel).ImageUrl, camera.ImageUrl);
                        break;
                    case Pages.TwitterFeedList:
                        // Selecting a Twitter feed item opens no screen in the app.
                        Assert.Null(opened);
                        break;
                    default:
                        // Every other list holds road notifications, and selecting one opens its
                        // road details by id.
                        Assert.Equal(((RoadConditionNotification)alerts.ListSource[0].DataModel).Id, Assert.IsType<RoadDetailsViewModel>(opened).InitData);
                        break;
                }
            }
        }

        [Fact]
        public async Task NewsDetailsShowTheSelectedItem()
        {
            var alerts = _app.Open<AlertsListCommonViewModel, int>((int)Pages.CDOTnews);
            await TestApp.Until(() => alerts.ListSource != null);
            // The second item is chosen, so the details cannot match by coming from the first
            // item.
            var item = (BRINODEXNewItemModel)alerts.ListSource[1].DataModel;

            await Run(alerts.ListSource[1].SelectItemCommand);
            var news = _app.Last<BRINODEXNewViewModel>();
            await TestApp.Until(() => news.Header != null);
            // Header, details and date come from the selected item; the icon is the fixed news
            // resource.
            Assert.Equal(new[] { item.Title, item.Description, item.Date, "res:ic_brinodex_news" }, new[] { news.Header, news.Details, news.Date, news.Icon });
        }

        [Fact]
        public async Task TruckerInfoListsReleasedChainsThenClosuresThenParking()
        {
            var trucker = _app.Open<TruckerInfoViewModel>();
            await TestApp.Until(() => trucker.ListSource != null);

            var chains = (await _app.Api.GetTruckerInfoNotifications()).Where(n => n.ReleasedChain == true).Select(n => n.Id);
            var closures = (await _app.Api.GetRoadStatusNotifications()).Select(n => n.Id);
            var models = trucker.ListSource.Select(h => (RoadConditionNotification)h.DataModel).ToList();
            // The expected order is: chain notifications with ReleasedChain true, then the road
            // status notifications, then one more entry with id 1.
            Assert.Equal(chains.Concat(closures).Concat(new[] { 1 }), models.Select(m => m.Id));
            // The final entry is the truck parking camera item.
            Assert.IsType<TruckParkingCamera>(models.Last());

            await Run(trucker.ListSource.Last().SelectItemCommand);
            // Selecting the parking camera opens road details with its id 1.
            Assert.Equal(1, _app.Last<RoadDetailsViewModel>().InitData);
        }

        [Fact]
        public async Task ForecastShowsFourDays()
        {
            var forecast = _app.Open<ForecastDetailsViewModel, int>(1);
            // The fourth day's forecast is the last field waited on, so the test waits for it.
            await TestApp.Until(() => forecast.AfterAfterTomorrowForecast != null);
            var model = await _app.Api.GetForecastDetails(1);

            Assert.Equal(model.Title, forecast.ForecastTitle);
            // The first four weather items fill today through the day after next, in order.
            Assert.Equal(model.WeatherItems.Take(4).Select(i => i.DayName),
                new[] { forecast.TodayForecast, forecast.TomorrowForecast, forecast.AfterTomorrowForecast, forecast.AfterAfterTomorrowForecast }.Select(i => i.DayName));
        }

        [Fact]
        public async Task HistoryWrapsDaysBothWaysAndKeepsTheDirection()
        {
            var history = _app.Open<HistoricalViewModel, int>(2);
            await TestApp.Until(() => history.ChartModel != null);
            var days = (await _app.Api.GetHistoricalDetails(2)).StatisticByDay.Select(d => d.Name).ToList();
            Assert.Equal(days[0], history.CurrentDay.Name);

            // Going back from the first day wraps around to the last day, and going forward from
            // the last day wraps back to the first.
            history.PrevDayCommand.Execute();
            Assert.Equal(days.Last(), history.CurrentDay.Name);
            history.NextDayCommand.Execute();
            Assert.Equal(days[0], history.CurrentDay.Name);

            // The direction command takes the direction's data model, not its holder.
            history.DirectionChangedCommand.Execute(history.Directions[1].DataModel);
            Assert.Equal(history.Directions[1].DataModel.Description, history.DirectionTitle);
            history.NextDayCommand.Execute();
            Assert.Equal(days[1], history.CurrentDay.Name);
            // After a day change the chart still comes from the second direction's models, so the
            // chosen direction survives the change of day.
            Assert.Same(history.CurrentDay.ChartModelsByDirection[1], history.ChartModel);
        }

        [Fact]
        public async Task TravelTimeSummaryFillsBothDirectionTabs()
        {
            var summary = _app.Open<TravelTimeSummaryViewModel, string>("I-25");
            await TestApp.Until(() => summary.BackwardRoadSegmentDataHolderList != null);
            var model = await _app.Api.GetTravelTimeSummary("I-25");

            Assert.Equal(model.Directions.Select(d => d.Title), new[] { summary.FirstTabLabel, summary.SecondTabLabel });
            Assert.Equal(model.Directions[1].Segments.Count, summary.BackwardRoadSegmentDataHolderList.Count);
        }

        [Fact]
        public async Task WebPageShowsALocalAssetInsideTheSharedStyles()
        {
            var trucker = _app.Open<TruckerInfoViewModel>();
            // The FAQ page is opened from the trucker screen and awaited until the page content is
            // set.
            await trucker.OpenChainFAQCommand.ExecuteAsync();
            var page = _app.Last<CommonWebViewModel>();
            await TestApp.Until(() => page.PageContent != null);

            Assert.Equal("Chain FAQ", page.Title);
            Assert.Contains("<style", page.PageContent);
            // Only the text after "<body>" is searched, so the match must come from the asset
            // itself and not from the shared styles.
            Assert.Contains("chain", page.PageContent.Substring(page.PageContent.IndexOf("<body>", StringComparison.Ordinal)), StringComparison.OrdinalIgnoreCase);
            // A page shown from local content has no URL.
            Assert.Null(page.PageUrl);
        }

        [Fact]
        public async Task UnknownIdOrStoppedServerIsToastedAndLogged()
        {
            var details = _app.Open<RoadDetailsViewModel, int>(999);
            await TestApp.Until(() => !details.IsBusy && _app.Errors.Count == 1);
            Assert.Null(details.DataModel);
            Assert.IsType<HttpRequestException>(_app.Errors[0]);
            Assert.Single(_app.Toasts);

            var history = _app.Open<HistoricalViewModel, int>(999);
            await TestApp.Until(() => _app.Errors.Count == 2);
            // A failed history load must leave the day commands harmless: moving to the next day
            // still shows no chart.
            history.NextDayCommand.Execute();
            Assert.Null(history.ChartModel);

            // Disposing the server stops its listener, so the next request fails at the
            // connection.
            _app.Server.Dispose();
            var alerts = _app.Open<AlertsListCommonViewModel, int>((int)Pages.IncidentList);
            await TestApp.Until(() => !alerts.IsBusy && _app.Errors.Count == 3);
            Assert.Null(alerts.ListSource);
            // The screen title is set from the page even though its list failed to load.
            Assert.Equal("Incidents", alerts.ScreenTitle);
            // Three failures in all, with exactly one toast for each.
            Assert.Equal(3, _app.Toasts.Count);
        }
    }
}
