/*
 * Returns the first colour, in list order, whose test matches the value, or null when none does.
 */
using System.Collections.Generic;
using System.Linq;

namespace ColoradoRoads.Models
{
    public class ChartColorManager : List<ChartColor>
    {
        public ChartColor GetColor(float deg)
        {
            return this.FirstOrDefault(item => item.IsHit(deg));
        }
    }
}
