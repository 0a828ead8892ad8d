/*
 * Declares the asynchronous data contract that the app's view models consume. Every member returns
 * a Task, lookups take either an int id or a road name string, and results are lists or single
 * models from several namespaces. Only the signatures are defined here; transport, caching and
 * error behavior belong to the implementation.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ColoradoRoads.Api;
using ColoradoRoads.Models;
using ColoradoRoads.New;
using ColoradoRoads.ViewModels.I70;

namespace ColoradoRoads
{
    public interface IRestApiService
    {
        Task<List<IdDescriptionListItem>> GetAllLocations();

        Task<TravelTimeSummaryModel> GetTravelTimeSummary(string roadName);

        Task<List<LocationShortListItemModel>> GetFavouriteLocations();

        Task<List<WeatherNotification>> GetWeatherNotificationModel();

        Task<ForecastDetailsModel> GetForecastDetails(int id);

        Task<HistoryStatisticsModel> GetHistoricalDetails(int id);

        Task<RoadDetailsModel> GetRoadDetails(int id);

        Task<RoadExits> GetI70RoadExits();

        Task<RoadExitsByDirectionsWithData> GetRoadExitByDirection(string id);

        /// <summary>
        /// Returns raw bytes rather than a decoded image, so the caller must turn them into
        /// something displayable.
        /// </summary>
        Task<byte[]> LoadImage(string imageUrl);

        /// <summary>
        /// This is Api.LocationDetailsModel, a different type from the Api.Redesigned one returned
        /// by GetLocationDetailsNew below.
        /// </summary>
        Task<Api.LocationDetailsModel> GetLocationDetails(int id);

        Task<TrafficDiagramModel> GetTrafficDiagram(string roadName);

        Task<List<ViewModels.I70.Direction>> GetRoadWorks(string roadName);

        Task<List<RoadWorksInfoModelNew>> GetRoadWorksNew(string roadName);

        /// <summary>
        /// roadName defaults to an empty string, so callers may omit it.
        /// </summary>
        Task<List<RoadConditionNotification>> GetTopSliderNotifications(string roadName = "");

        /// <summary>
        /// This overload takes a single string of IDs; the parameterless overload below returns the
        /// same list type.
        /// </summary>
        Task<List<LocationShortListItemModel>> GetLocations(string IDs);

        Task<List<LocationShortListItemModel>> GetLocations();

        Task<Api.Redesigned.LocationDetailsModel> GetLocationDetailsNew(int id);

        Task<List<RoadConditionNotification>> GetRoadWorkNotifications();

        Task<List<RoadConditionNotification>> GetSevereNotifications();

        Task<List<RoadConditionNotification>> GetTwitterNotifications();

        Task<List<RoadConditionNotification>> GetRoadStatusNotifications();

        Task<List<RoadConditionNotification>> GetTruckerInfoNotifications();

        Task<List<BRINODEXNewItemModel>> GetCDOTnews();

        Task<List<TwitterFeedModel>> GetTwitterFeeds();

        Task<NotificationDetailsModel> GetNotificationDetails(int notificationId);

        Task<Api.New.TrafficDiagramModelNew> GetTrafficDiagramNew(string roadName);

        Task<List<RoadConditionNotification>> GetRoadConstructionsEventsAsync();

        Task<List<RoadConditionNotification>> GetIncidentsEventsAsync();

        Task<List<RoadConditionNotification>> GetRampClosuresEventsAsync();

        Task<List<RoadConditionNotification>> GetMajorEventsAsync();

        Task<List<CameraListItemModel>> GetCameraEventsAsync();
    }
}
