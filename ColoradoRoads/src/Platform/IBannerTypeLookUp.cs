/*
 * Maps a BannerType to a value that is returned as a plain object.
 */
using ColoradoRoads.Enums;

namespace ColoradoRoads.Platform
{

    public interface IBannerTypeLookUp
    {
        object GetBannerType(BannerType type);
    }
}
