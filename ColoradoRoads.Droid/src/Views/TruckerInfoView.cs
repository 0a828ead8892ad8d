/*
 * Portrait-only activity showing the trucker information layout for its view model, with the base
 * class's busy indicator enabled.
 */
using Android.App;
using ColoradoRoads.ViewModels;

namespace ColoradoRoads.Droid.Views
{
    [Activity(Label = "TruckerInfoView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class TruckerInfoView : BaseActivity<TruckerInfoViewModel>
    {
        protected override int LayoutId() { return Resource.Layout.view_trucker_info; }

        protected override bool ShowBusyIndicator { get => true; }
    }
}
