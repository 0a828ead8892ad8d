/*
 * Describes a travel-time summary as a count plus a list of directions; each direction is a titled
 * list of road segments whose endpoints, travel time and average speed are all kept as strings.
 */
using System.Collections.Generic;
using MvvmCross.Plugins.Json;
using Newtonsoft.Json;

namespace ColoradoRoads.Models
{
    [Preserve(AllMembers = true)]
    public class RoadSegment
    {
        public string Description { get; set; }

        public string From { get; set; }

        public string To { get; set; }

        public string TravelTime { get; set; }

        public string AverageSpeed { get; set; }
    }

    [Preserve(AllMembers = true)]
    public class RoadDirection
    {
        public string Title { get; set; }

        public List<RoadSegment> Segments { get; set; }
    }

    [Preserve(AllMembers = true)]
    public class TravelTimeSummaryModel
    {
        public int Count { get; set; }

        public List<RoadDirection> Directions { get; set; }
    }
}
