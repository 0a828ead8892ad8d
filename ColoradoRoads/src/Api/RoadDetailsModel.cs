/*
 * Plain data holder for one road entry: an integer Id plus status, icon, title, name, update,
 * details and map image fields, all kept as unchecked strings.
 */
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.Api
{
    [Preserve(AllMembers = true)]
    public class RoadDetailsModel
    {
        #region Properties

        public int Id { get; set; }
        public string RoadStatus { get; set; }
        public string RoadIcon { get; set; }
        public string RoadTitle { get; set; }
        public string RoadName { get; set; }
        public string Updated { get; set; }
        public string Details { get; set; }
        public string MapImage { get; set; }

        #endregion
    }
}
