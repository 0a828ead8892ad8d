using Android.App;
using Android.Content.PM;
using MvvmCross.Droid.Views;

namespace ColoradoRoads.Droid.Activities
{
	/// <summary>
	/// Launcher: shows a plain screen while MvvmCross starts; the app start then opens the first
	/// screen.
	/// </summary>
	[Activity(MainLauncher = true, NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
	public class SplashScreen : MvxSplashScreenActivity
	{
		public SplashScreen() : base(Resource.Layout.SplashScreen)
		{
		}
	}
}
