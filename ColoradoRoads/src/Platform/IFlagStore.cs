/*
 * String-keyed flag set: set or unset one key, query a key, or clear all.
 */
namespace ColoradoRoads.Platform
{
    public interface IFlagStore
    {
        void Set(string key);

        void Unset(string key);

        bool IsSet(string key);

        void UnsetAll();
    }
}
