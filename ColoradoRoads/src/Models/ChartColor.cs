/*
 * Pairs an integer colour value with a test on a chart value. A null test is replaced by one that
 * never matches, so IsHit then always returns false.
 */
using System;

namespace ColoradoRoads.Models
{
    public class ChartColor
    {
        private readonly Func<float, bool> _predicat;

        public ChartColor(Func<float, bool> predicat, int colorValue)
        {
            _predicat = predicat ?? (deg => false);
            ColorHexValue = colorValue;
        }

        public int ColorHexValue { get; protected set; }
        public bool IsHit(float chartValue)
        {
            return _predicat(chartValue);
        }
    }
}
