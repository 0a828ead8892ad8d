/*
 * Shows a road-work segment. The Segment passed in as initialization data supplies the title and
 * the sticker list, and nothing is fetched from a server.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ColoradoRoads.Enums;
using ColoradoRoads.ViewModels.I70;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.ViewModels
{
    [Preserve(AllMembers = true)]
    public class RoadWorkDetailsViewModel : ViewModelBase<Segment>
    {
        public RoadWorkDetailsViewModel()
        {
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<I70.Sticker> stickers;

        /// <summary>
        /// Объекты для отображения в виде стикеров и лейблов в карте
        /// </summary>
        public List<I70.Sticker> Stickers
        {
            get { return stickers; }
            private set
            {
                if (Equals(stickers, value))
                    return;
                stickers = value;
                RaisePropertyChanged(() => Stickers);
            }
        }

        public override Tuple<BannerType, string> BannerTuple => App.BannerTuple320x50;

        protected override async Task ObtainAndPrepareDataAsync()
        {
            // Yielding first makes the method return to its caller before any property is set, so
            // the rest runs as a continuation.
            await Task.Yield();

            // Without initialization data, both Title and Stickers keep their previous values.
            if (InitData != null)
            {
                Title = InitData.Title;
                Stickers = InitData.Items;
            }
        }
    }
}
