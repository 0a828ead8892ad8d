/*
 * Extends the road condition notification with descriptive text fields and a Location. The
 * last-updated date is kept as a string, not parsed, and the type adds no behavior.
 */
using ColoradoRoads.Api.Redesigned;
using ColoradoRoads.Models;
using MvvmCross.Plugins.Json;
using Newtonsoft.Json.Converters;

namespace ColoradoRoads.Api
{
    [Preserve(AllMembers = true)]
    public class NotificationDetailsModel : RoadConditionNotification
    {
        public NotificationDetailsModel()
        {
        }

        public string Headline { get; set; }

        /// <summary>
        /// Uses the same string-based Location that LocationToStaticMapUrlConverter accepts.
        /// </summary>
        public Location Location { get; set; }

        public string RoadName { get; set; }

        public string LocationDescription { get; set; }

        public string LastUpdatedDate { get; set; }
    }
}
