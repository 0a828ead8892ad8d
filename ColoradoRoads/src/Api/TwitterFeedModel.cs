/*
 * A Twitter entry in the shape of a RoadConditionNotification. Type is always "twitter", Title
 * returns Date, and Description returns Text.
 */
using System;
using ColoradoRoads.Models;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.Api
{
  [Preserve(AllMembers = true)]
  public class TwitterFeedModel : RoadConditionNotification
  {
    #region Ctor

    #endregion

    #region Properties

    public override string Type
    {
      get { return "twitter"; }
    }

    public string Date { get; set; }

    public string Text { get; set; }

    public override string Title { get { return Date; } }

    public override string Description { get { return Text; } }

    #endregion
  }
}
