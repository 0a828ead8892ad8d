/*
 * Defines the JSON-bound shapes for location lists and weather notifications: each wrapper class
 * carries its entries in an Items list, and each weather notification nests two Direction objects,
 * each a title with a description.
 */
using System.Collections.Generic;
using ColoradoRoads.Models;
using MvvmCross.Plugins.Json;
using Newtonsoft.Json;

namespace ColoradoRoads.Api
{
	[JsonObject]
	[Preserve(AllMembers = true)]
    public class LocationsModel
    {
        public List<IdDescriptionListItem> Items { get; set; }
    }

    [JsonObject]
    [Preserve(AllMembers = true)]
    public class WeatherNotificationModel
    {
        public List<WeatherNotification> Items { get; set; }

    }

    [JsonObject]
    [Preserve(AllMembers = true)]
    public class WeatherNotification
	{
        public int Id { get; set; }
        public string LocationName { get; set; }
        /// <summary>
        /// Exits, WeatherIcon and Temperature are all held as plain strings.
        /// </summary>
        public string Exits { get; set; }
        public string WeatherIcon { get; set; }
        public string Temperature { get; set; }
        public Direction DirectionTo { get; set; }
        public Direction DirectionFrom { get; set; }

	}

	[JsonObject]
	[Preserve(AllMembers = true)]
	public class Direction
	{
		public string Title { get; set; }
		public string Description { get; set; }
	}
}
