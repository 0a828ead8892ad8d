using MvvmCross.Plugins.Json;

namespace ColoradoRoads.Models
{
    /// <summary>
    /// Return types of service calls that no screen makes; they carry no fields yet.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class TrafficDiagramModel
    {
    }

    [Preserve(AllMembers = true)]
    public class RoadWorksInfoModelNew
    {
    }
}
