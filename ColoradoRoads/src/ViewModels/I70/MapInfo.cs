/*
 * Holds coordinates as strings; ExitSticker only checks that they are non-empty.
 */
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.ViewModels.I70
{
    [Preserve(AllMembers = true)]
    public class MapInfo
    {
        public MapInfo()
        {

        }

        public string Latitude { get; set; }
        public string Longitude { get; set; }
    }
}
