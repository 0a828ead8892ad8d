/*
 * Data shape for forecast details, marked for Newtonsoft.Json: a title, today's weather text and a
 * list of per-day items, each holding a day name, icon and temperature as strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.Api
{
	[JsonObject]
	[Preserve(AllMembers = true)]
	public class ForecastDetailsModel
	{
		public string Title { get; set; }
		public string WeatherToday { get; set; }
		public List<ForecastItem> WeatherItems { get; set; }
	}

	[JsonObject]
	[Preserve(AllMembers = true)]
	public class ForecastItem
	{
		public string DayName { get; set; }
		public string Icon { get; set; }
		public string Temp { get; set; }
	}
}
