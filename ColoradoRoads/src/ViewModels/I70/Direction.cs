/*
 * One named road direction holding its ordered list of segments.
 */
using System.Collections.Generic;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.ViewModels.I70
{
    [Preserve(AllMembers = true)]
    public class Direction
    {
        public string DirectionName { get; set; }
        public List<Segment> Segments { get; set; }
    }
}
