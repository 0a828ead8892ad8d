using System.Collections.Generic;
using Android.Gms.Ads;
using ColoradoRoads.Enums;
using ColoradoRoads.Platform;

namespace ColoradoRoads.Droid.ServicesImpl
{
	/// <summary>
	/// Maps the shared banner types to Google Mobile Ads sizes.
	/// </summary>
	public class BannerTypeLookUpDroid : BannerTypeLookUp
	{
		protected override Dictionary<BannerType, object> Map
		{
			get
			{
				// A new dictionary is built on every get.
				var map = new Dictionary<BannerType, object>();
				map.Add(BannerType.Standard, AdSize.Banner);
				map.Add(BannerType.Large, AdSize.LargeBanner);
				map.Add(BannerType.Rectangular, AdSize.MediumRectangle);
				map.Add(BannerType.FullBanner, AdSize.FullBanner);
				map.Add(BannerType.Leaderboard, AdSize.Leaderboard);
				map.Add(BannerType.Smart, AdSize.SmartBanner);
				return map;
			}
		}

		/// <summary>
		/// Types missing from the map fall back to a smart banner.
		/// </summary>
		protected override object Default => AdSize.SmartBanner;
	}
}
