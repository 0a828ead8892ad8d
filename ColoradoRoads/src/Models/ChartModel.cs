/*
 * A single chart point: an integer counter, a float value and an integer colour.
 */
namespace ColoradoRoads.Models
{
    public class ChartModel
    {
        public ChartModel()
        {
            
        }

        public int Counter { get; set; }
        public float Value { get; set; }
        public int Color { get; set; }
    }
}
