/*
 * Banner size choices; every name except SMART_BANNER includes a width-by-height size.
 */
namespace ColoradoRoads.Enums
{
    public enum BannerType
    {
        SMART_BANNER,
        BANNER_320x50,
        LARGE_BANNER_320x100,
        MEDIUM_RECTANGLE_300x250,
        FULL_BANNER_468x60,
        LEADERBOARD_728x90
    }
}
