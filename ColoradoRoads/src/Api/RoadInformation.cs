/*
 * Plain data classes for road exits: a RoadExits record holds an Id and two lists of direction
 * entries, and each entry carries its own Id and a Direction string.
 */
using System.Collections.Generic;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.Api
{
    [Preserve( AllMembers = true )]
    public class RoadExits
    {
        #region properties

        public List<RoadExitsByDirections> FirstDirections { get; set; }

        public List<RoadExitsByDirections> SecondDirections { get; set; }

		public string Id { get; set; }
        #endregion
    }

    [Preserve( AllMembers = true )]
    public class RoadExitsByDirections
    {
        #region properties

        public string Id { get; set; }
	    public string Direction { get; set; }

	    #endregion
	}

    /// <summary>
    /// Adds no members, so it has exactly the shape of RoadExitsByDirections.
    /// </summary>
    [Preserve( AllMembers = true )]
    public class RoadExitsByDirectionsWithData : RoadExitsByDirections
    {
    }
}
