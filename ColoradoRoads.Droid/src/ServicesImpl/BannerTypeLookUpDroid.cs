/*
 * Maps the shared BannerType values to Google Mobile Ads AdSize objects and names SmartBanner as
 * the Default size for this platform.
 */
using System.Collections.Generic;
using Android.Gms.Ads;
using ColoradoRoads.Enums;
using ColoradoRoads.Platform;

namespace ColoradoRoads.Droid.ServicesImpl
{
	public class BannerTypeLookUpDroid : BannerTypeLookUp
	{
		protected override Dictionary<BannerType, object> Map
		{
			get
			{
				// Each read of Map builds a fresh dictionary; Add would throw on a repeated key,
				// so every banner type is listed once.
				var map = new Dictionary<BannerType, object>();
				map.Add(BannerType.BANNER_320x50, AdSize.Banner);
				map.Add(BannerType.LARGE_BANNER_320x100, AdSize.LargeBanner);
				map.Add(BannerType.MEDIUM_RECTANGLE_300x250, AdSize.MediumRectangle);
				map.Add(BannerType.FULL_BANNER_468x60, AdSize.FullBanner);
				map.Add(BannerType.LEADERBOARD_728x90, AdSize.Leaderboard);
				map.Add(BannerType.SMART_BANNER, AdSize.SmartBanner);
				return map;
			}
		}

		protected override object Default => AdSize.SmartBanner;
	}
}
