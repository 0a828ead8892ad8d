/*
 * Plain data shapes for a location's details, marked for Newtonsoft.Json, with
 * LocationDetailsModel as the root. The root nests a list of road segments, each with timing for
 * both directions. It also holds the current road condition, a camera image address and a forecast
 * with per-day entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.Api
{
	[JsonObject]
	[Preserve(AllMembers = true)]
	public class LocationDetailsModel
	{
		public int Id { get; set; }
		public string Title { get; set; }
		public List<Segment> Segments { get; set; }
		public RoadCond RoadCondition { get; set; }
		public string CameraImageUrl { get; set; }
		public Forecast Forecast { get; set; }
	}

	public class DirectionModel
	{
		public string Title { get; set; }
		/// <summary>
		/// Delay, time and speed are kept as text, so any arithmetic on them needs parsing first.
		/// </summary>
		public string Delay { get; set; }
		public string AverageTime { get; set; }
		public string AverageSpeed { get; set; }
	}

	public class Segment
	{
		public string Icon { get; set; }
		public DirectionModel ToDirection { get; set; }
		public DirectionModel FromDirection { get; set; }
	}

	public class RoadCond
	{
		public string Description { get; set; }
		public string CurrentWeatherInfo { get; set; }
		public string WeatherIcon { get; set; }
	}

	public class DailyForecast
	{
		public string DayName { get; set; }
		public string Icon { get; set; }
		public string Temperature { get; set; }
	}

	public class Forecast
	{
		public string WeatherTodayDescription { get; set; }
		public List<DailyForecast> DailyForecast { get; set; }
	}
}
