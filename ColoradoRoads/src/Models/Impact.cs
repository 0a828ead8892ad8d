/*
 * Impact levels from Minimal to Severe, with Default listed first.
 */
namespace ColoradoRoads.Models
{
    public enum Impact
    {
        Default,
        Minimal,
        Moderate,
        Severe
    }
}
