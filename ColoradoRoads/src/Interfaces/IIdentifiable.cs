/*
 * Contract for objects that expose a read-only integer Id.
 */
namespace ColoradoRoads.Interfaces
{
    public interface IIdentifiable
    {
        int Id { get; }
    }
}
