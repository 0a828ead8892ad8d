/*
 * Plain data classes for one location's details, filled from JSON with Newtonsoft.
 * LocationDetailsModel is the root: it holds a list of Travel segments, one Weather (which itself
 * holds a list of Forecast entries), one Camera, and the location's road condition text, name,
 * coordinates and today's temperatures. Only RoadCondition carries an explicit JSON key; the other
 * properties have no attribute of their own.
 */
using System.Collections.Generic;
using MvvmCross.Plugins.Json;
using Newtonsoft.Json;

namespace ColoradoRoads.Api.Redesigned
{
  [Preserve(AllMembers = true)]
  public class Travel
  {
    #region Ctor

    #endregion

    #region Properties

    public string Time { get; set; }

    public string ExpTime { get; set; }

    public double Length { get; set; }

    public string AvgSpeed { get; set; }

    public string From { get; set; }

    public string To { get; set; }

    public string HtmlDescription { get; set; }
    #endregion
  }
  [Preserve(AllMembers = true)]
  public class Forecast
  {
    #region Ctor

    #endregion

    #region Properties

    public string Title { get; set; }

    public string Temp { get; set; }

    public string Pic { get; set; }

    public string Pop { get; set; }
    #endregion
  }

  [Preserve(AllMembers = true)]
  public class Weather
  {
    #region Ctor


    #endregion

    #region Properties
    /// <summary>
    /// Current temperature is numeric here, while Forecast.Temp is text, so the two cannot be
    /// compared without parsing.
    /// </summary>
    public float Temp { get; set; }

    public string Icon { get; set; }

    public string Text { get; set; }

    public string Pop { get; set; }

    public List<Forecast> Forecast { get; set; }

    public string TodayIcon { get; set; }

    public string TodayConditions { get; set; }
    #endregion
  }

  [Preserve(AllMembers = true)]
  public class Camera
  {
    #region Ctor

    #endregion

    #region Properties

    public string Url { get; set; }

    public string Name { get; set; }

    public string Desc { get; set; }

    public string Road { get; set; }

    public string Nsew { get; set; }

    public string Date { get; set; }

    #endregion
  }

  [Preserve(AllMembers = true)]
  public class LocationDetailsModel
  {
    #region Ctor

    #endregion


    #region Properties

    public int Id { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// Latitude and Longitude are kept as strings, so callers must parse them before using them as
    /// numbers.
    /// </summary>
    public string Latitude { get; set; }

    public string Longitude { get; set; }

    /// <summary>
    /// If the JSON has no matching key, Newtonsoft leaves this list null rather than empty.
    /// </summary>
    public List<Travel> Travels { get; set; }

    /// <summary>
    /// The JSON key stays "roadCondition" even if the property is renamed.
    /// </summary>
    [JsonProperty(PropertyName = "roadCondition")]
    public string RoadCondition { get; set; }

    public Weather Weather { get; set; }

    public string TodayHightTemp { get; set; }

    public string TodayLowTemp { get; set; }

    public Camera Camera { get; set; }


    #endregion

  }
}
