using System.Collections.Generic;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.Api.New
{
    /// <summary>
    /// Traffic levels of one road, one list per travel direction.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class TrafficDiagramModelNew
    {
        public List<TrafficSegment> ForwardTrafficLevels { get; set; }

        public List<TrafficSegment> BackWardTrafficLevels { get; set; }
    }

    /// <summary>
    /// A stretch of the road, from StartPercent to EndPercent of its length, at one traffic level.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class TrafficSegment
    {
        public int StartPercent { get; set; }

        public int EndPercent { get; set; }

        public RoadConditions TrafficLevel { get; set; }

        public string GetHexColor()
        {
            switch (TrafficLevel)
            {
                case RoadConditions.Good:
                    return "#00A650";
                case RoadConditions.Fair:
                    return "#FFC20E";
                case RoadConditions.Poor:
                    return "#F26522";
                case RoadConditions.Stopped:
                    return "#C1022B";
                default:
                    return "#E0E3E8";
            }
        }
    }

    [Preserve(AllMembers = true)]
    public class Legend
    {
    }
}
