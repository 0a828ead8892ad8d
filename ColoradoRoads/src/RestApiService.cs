/*
 * Builds each endpoint path from the call's arguments and sends it through one HttpClient, whose
 * base address is set once at construction from the App flags or a stored setting. Every typed
 * call except LoadImage goes through Get, which fetches the body as a string and reads the
 * requested model from it. The notification categories share a further helper, GetNotifications.
 * Nothing here changes the base address after construction.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using ColoradoRoads.Api;
using ColoradoRoads.Models;
using MvvmCross.Plugins.Json;
using Newtonsoft.Json;

namespace ColoradoRoads
{
    /// <summary>
    /// One HTTP GET for each call, its JSON answer read with Newtonsoft.Json (stickers through
    /// their StickerJsonConverter attribute). A failed request throws.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class RestApiService : IRestApiService
    {
        #region Fields

        /// <summary>
        /// A base address stored under this settings key replaces the built-in one.
        /// </summary>
        public const string BaseAddressKey = "ApiBaseAddress";

        /// <summary>
        /// Both built-in addresses and the version segment end in a slash, so relative endpoint
        /// paths are appended to them instead of replacing their last segment.
        /// </summary>
        private const string ProductionAddress = "https://api.roadportal.example/";
        private const string LocalAddress = "http://localhost:5000/";
        private const string ApiVersionSegment = "api/v1/";

        /// <summary>
        /// One client serves every request for the life of the service, and relative paths resolve
        /// against its BaseAddress.
        /// </summary>
        private readonly HttpClient _client;

        #endregion

        #region Ctor

        public RestApiService(ISettings settings)
        {
            var address = (App.UseLocalHost ? LocalAddress : ProductionAddress) + (App.UseApiVersioning ? ApiVersionSegment : string.Empty);
            // The composed address is only the fallback for GetValue. A stored value is used as it
            // is, so it needs its own trailing slash to keep its last path segment. A stored value
            // that is not an absolute URI makes the Uri constructor throw.
            _client = new HttpClient { BaseAddress = new Uri(settings.GetValue(BaseAddressKey, address)) };
        }

        #endregion

        #region IRestApiService members

        /// <summary>
        /// GetAllLocations and the parameterless GetLocations request the same path and differ only
        /// in the model the JSON is read into.
        /// </summary>
        public Task<List<IdDescriptionListItem>> GetAllLocations() => Get<List<IdDescriptionListItem>>("locations");

        public Task<TravelTimeSummaryModel> GetTravelTimeSummary(string roadName) => Get<TravelTimeSummaryModel>($"roads/{Escape(roadName)}/traveltime");

        public Task<List<LocationShortListItemModel>> GetFavouriteLocations() => Get<List<LocationShortListItemModel>>("favourites");

        public Task<List<WeatherNotification>> GetWeatherNotificationModel() => Get<List<WeatherNotification>>("weather");

        public Task<ForecastDetailsModel> GetForecastDetails(int id) => Get<ForecastDetailsModel>($"forecasts/{id}");

        public Task<HistoryStatisticsModel> GetHistoricalDetails(int id) => Get<HistoryStatisticsModel>($"history/{id}");

        public Task<RoadDetailsModel> GetRoadDetails(int id) => Get<RoadDetailsModel>($"roaddetails/{id}");

        public Task<RoadExits> GetI70RoadExits() => Get<RoadExits>("roads/I-70/exits");

        public Task<RoadExitsByDirectionsWithData> GetRoadExitByDirection(string id) => Get<RoadExitsByDirectionsWithData>($"exits/{Escape(id)}");

        /// <summary>
        /// Skips Get and returns the raw bytes. An absolute imageUrl is fetched as given, and a
        /// relative one is resolved against the base address.
        /// </summary>
        public Task<byte[]> LoadImage(string imageUrl) => _client.GetByteArrayAsync(imageUrl);

        public Task<LocationDetailsModel> GetLocationDetails(int id) => Get<LocationDetailsModel>($"locationdetails/{id}");

        public Task<TrafficDiagramModel> GetTrafficDiagram(string roadName) => Get<TrafficDiagramModel>($"roads/{Escape(roadName)}/diagram");

        public Task<List<ViewModels.I70.Direction>> GetRoadWorks(string roadName) => Get<List<ViewModels.I70.Direction>>($"roads/{Escape(roadName)}/roadworks");

        public Task<List<RoadWorksInfoModelNew>> GetRoadWorksNew(string roadName) => Get<List<RoadWorksInfoModelNew>>($"roads/{Escape(roadName)}/roadworksnew");

        /// <summary>
        /// The default empty road name still sends the parameter, as "notifications?road=".
        /// </summary>
        public Task<List<RoadConditionNotification>> GetTopSliderNotifications(string roadName = "") => Get<List<RoadConditionNotification>>($"notifications?road={Escape(roadName)}");

        /// <summary>
        /// The whole IDs string is escaped once, so separators reach the server percent-encoded;
        /// for example "1,2" becomes "1%2C2".
        /// </summary>
        public Task<List<LocationShortListItemModel>> GetLocations(string IDs) => Get<List<LocationShortListItemModel>>($"locations?ids={Escape(IDs)}");

        public Task<List<LocationShortListItemModel>> GetLocations() => Get<List<LocationShortListItemModel>>("locations");

        public Task<Api.Redesigned.LocationDetailsModel> GetLocationDetailsNew(int id) => Get<Api.Redesigned.LocationDetailsModel>($"locations/{id}");

        public Task<List<RoadConditionNotification>> GetRoadWorkNotifications() => GetNotifications("roadwork");

        public Task<List<RoadConditionNotification>> GetSevereNotifications() => GetNotifications("severe");

        public Task<List<RoadConditionNotification>> GetTwitterNotifications() => GetNotifications("twitter");

        public Task<List<RoadConditionNotification>> GetRoadStatusNotifications() => GetNotifications("roadstatus");

        public Task<List<RoadConditionNotification>> GetTruckerInfoNotifications() => GetNotifications("trucker");

        public Task<List<RoadConditionNotification>> GetRoadConstructionsEventsAsync() => GetNotifications("constructions");

        public Task<List<RoadConditionNotification>> GetIncidentsEventsAsync() => GetNotifications("incidents");

        public Task<List<RoadConditionNotification>> GetRampClosuresEventsAsync() => GetNotifications("rampclosures");

        public Task<List<RoadConditionNotification>> GetMajorEventsAsync() => GetNotifications("majorevents");

        /// <summary>
        /// Cameras share the notifications endpoint but are read as CameraListItemModel, so they do
        /// not go through GetNotifications.
        /// </summary>
        public Task<List<CameraListItemModel>> GetCameraEventsAsync() => Get<List<CameraListItemModel>>("notifications?category=cameras");

        public Task<List<BRINODEXNewItemModel>> GetCDOTnews() => Get<List<BRINODEXNewItemModel>>("news");

        public Task<List<TwitterFeedModel>> GetTwitterFeeds() => Get<List<TwitterFeedModel>>("tweets");

        public Task<NotificationDetailsModel> GetNotificationDetails(int notificationId) => Get<NotificationDetailsModel>($"notifications/{notificationId}");

        public Task<Api.New.TrafficDiagramModelNew> GetTrafficDiagramNew(string roadName) => Get<Api.New.TrafficDiagramModelNew>($"roads/{Escape(roadName)}/traffic");

        #endregion

        #region Utility

        /// <summary>
        /// The category is inserted unescaped; the callers above pass only fixed lowercase words.
        /// </summary>
        private Task<List<RoadConditionNotification>> GetNotifications(string category) => Get<List<RoadConditionNotification>>($"notifications?category={category}");

        /// <summary>
        /// Null becomes an empty string, so a null road name produces "roads//traveltime" instead
        /// of an exception; "US 6" would become "US%206".
        /// </summary>
        private static string Escape(string value) => Uri.EscapeDataString(value ?? string.Empty);

        private async Task<T> Get<T>(string path)
        {
            // A non-success status makes GetStringAsync throw HttpRequestException.
            // ConfigureAwait(false) lets deserialization continue off the caller's context.
            var json = await _client.GetStringAsync(path).ConfigureAwait(false);
            // A body that is the JSON literal null yields default(T), so callers can receive null
            // models.
            return JsonConvert.DeserializeObject<T>(json);
        }

        #endregion
    }
}
