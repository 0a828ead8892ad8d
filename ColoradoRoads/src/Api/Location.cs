/*
 * Plain serializable pair of latitude and longitude, both kept as strings and passed through as
 * text.
 */
using ColoradoRoads.Api.Redesigned;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.Api
{
    [Preserve(AllMembers = true)]
    public class Location
    {
        public Location()
        {
        }

        public string Latitude { get; set; }

        public string Longitude { get; set; }
    }
}
