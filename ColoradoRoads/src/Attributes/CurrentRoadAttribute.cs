/*
 * Attribute for classes that carries a road name and a display title. Both are readonly fields, so
 * they are fixed once the constructor sets them.
 */
using System;

namespace ColoradoRoads.Attributes
{
  [AttributeUsage(AttributeTargets.Class)]
  public class CurrentRoadAttribute:Attribute
  {
    #region Fields

    public readonly string RoadName;
    public readonly string Title;

    #endregion

    #region Ctor

    public CurrentRoadAttribute(string roadName, string title)
    {
      RoadName = roadName;
      Title = title;
    }
    #endregion
  }
}
