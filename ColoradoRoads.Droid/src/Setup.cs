using Android.Content;
using ColoradoRoads.Droid.ServicesImpl;
using ColoradoRoads.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform;

namespace ColoradoRoads.Droid
{
	/// <summary>
	/// MvvmCross start-up for Android: creates the shared App and registers the platform services
	/// that the core and the controls resolve.
	/// </summary>
	public class Setup : MvxAppCompatSetup
	{
		public Setup(Context applicationContext) : base(applicationContext)
		{
		}

		protected override IMvxApplication CreateApp()
		{
			return new ColoradoRoads.App();
		}

		protected override void InitializeFirstChance()
		{
			// Registered before the App initializes, since view models and controls resolve them
			// on first use.
			Mvx.LazyConstructAndRegisterSingleton<IPlatform, PlatformService>();
			Mvx.LazyConstructAndRegisterSingleton<IInsightsService, InsightsService>();
			Mvx.LazyConstructAndRegisterSingleton<IBannerTypeLookUp, BannerTypeLookUpDroid>();

			base.InitializeFirstChance();
		}
	}
}
