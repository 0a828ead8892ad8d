/*
 * Fixes the road name to "I-70" and the screen title to "I-70 Travel Info" by overriding members
 * of CurrentTravelInfoBaseViewModel, whose shared travel info behavior this screen takes on.
 */
using CRoadsModels.Models;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Color;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.ViewModels
{
    [Preserve(AllMembers = true)]
    public class I70ContainerViewModel : CurrentTravelInfoBaseViewModel
    {
        public I70ContainerViewModel()
        {

        }

        public override string RoadName
        {
            get { return "I-70"; }
        }

        public override string Title
        {
            get
            {
                return "I-70 Travel Info";
            }
        }
    }
}
