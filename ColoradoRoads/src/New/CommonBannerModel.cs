/*
 * Banner marker model whose one settable pair holds a banner type and its string; the attribute
 * keeps every member through linking.
 */
using System;
using ColoradoRoads.Enums;
using ColoradoRoads.Interfaces;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.New
{
    [Preserve(AllMembers = true)]
    public class CommonBannerModel : IBannerMarker
    {
        public CommonBannerModel()
        {
        }

        public Tuple<BannerType, string> BannerData { get; set; }
    }
}
