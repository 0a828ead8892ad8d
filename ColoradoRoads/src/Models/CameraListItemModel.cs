using MvvmCross.Plugins.Json;

namespace ColoradoRoads.Models
{
    /// <summary>
    /// A camera in the cameras list: a notification that also carries the camera image address.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class CameraListItemModel : RoadConditionNotification
    {
        public string ImageUrl { get; set; }
    }
}
