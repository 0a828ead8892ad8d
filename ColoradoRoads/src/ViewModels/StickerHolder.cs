/*
 * A sticker list that also carries a display state and title, alerts and exits text, so one object
 * serves as both the collection and its header data.
 */
using System.Collections.Generic;
using ColoradoRoads.Enums;
using MvvmCross.Plugins.Json;
using MvvmCross.Core.ViewModels;

namespace ColoradoRoads.ViewModels
{

    [Preserve (AllMembers = true)]
    public class StickerHolder : List<Sticker>, IStickerMarker
    {
		public StickerHolder ()
		{
		}

        /// <summary>
        /// Nothing here sets this, so it starts at the enum's zero value until a caller assigns it.
        /// </summary>
        public StickerHolderState StickerState
        {
			get;set;
        }

		public string Title {
			get;set;
		}

        public string Alerts
        {
            get; set;
        }

        public string Exits
        {
            get; set;
        }
    }
}
