using Android.App;
using Android.Content.PM;

using ColoradoRoads.ViewModels;


namespace ColoradoRoads.Droid.Views
{
	/// <summary>
	/// This screen is locked to portrait; its layout comes from BRINODEXNew_View.
	/// </summary>
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class BRINODEXNewView : BaseActivity<BRINODEXNewViewModel>
	{
		protected override int LayoutId()
		{
			return Resource.Layout.BRINODEXNew_View;
		}
	}
}
