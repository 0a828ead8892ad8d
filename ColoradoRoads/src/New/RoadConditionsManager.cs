using System;
using System.Collections.Generic;
using System.Linq;
using ColoradoRoads.Models;

namespace ColoradoRoads.New
{
    /// <summary>
    /// One entry of the notification table: a test on the notification and the icon, slider
    /// colours and list colours it gets.
    /// </summary>
    public class RoadCondition
    {
        private readonly Func<RoadConditionNotification, bool> _predicat;

        public RoadCondition(Func<RoadConditionNotification, bool> predicat, Tuple<string, string[], string[]> colors)
        {
            _predicat = predicat;
            Colors = colors;
        }

        public Tuple<string, string[], string[]> Colors { get; }

        public bool IsHit(RoadConditionNotification model) => _predicat(model);
    }

    /// <summary>
    /// The first matching entry wins, so order matters. A notification that no entry matches gets
    /// no icon and the dark slider and white list palette.
    /// </summary>
    public class RoadConditionsManager : List<RoadCondition>
    {
        private static readonly Tuple<string, string[], string[]> Default =
            new Tuple<string, string[], string[]>(null, new[] { "#303846", "#FFFFFF", "#CCCCCC" }, new[] { "#FFFFFF", "#595A60", "#555555" });

        public Tuple<string, string[], string[]> GetColors(RoadConditionNotification model)
        {
            return this.FirstOrDefault(item => item.IsHit(model))?.Colors ?? Default;
        }
    }
}
