/*
 * A number with its text for one list row; menu entries leave Id at zero.
 */
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.Models
{
    [Preserve(AllMembers = true)]
    public class IdDescriptionListItem
    {
        public int Id { get; set; }

        public string Description { get; set; }
    }
}
