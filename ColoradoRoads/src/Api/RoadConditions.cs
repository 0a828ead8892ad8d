/*
 * Road condition levels from Good to Stopped, plus a NoData value.
 */
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.Api
{
    [Preserve(AllMembers = true)]
    public enum RoadConditions
    {
        Good,
        Fair,
        Poor,
        Stopped,
        NoData,
    }
}
