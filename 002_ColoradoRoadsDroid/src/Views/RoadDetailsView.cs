using Android.App;
using ColoradoRoads.ViewModels;
using MvvmCross.Binding.BindingContext;
using Android.Widget;

namespace ColoradoRoads.Droid.Views
{
    /// <summary>
    /// Portrait only; layout and busy indicator come from BaseActivity.
    /// </summary>
    [Activity(Label = "RoadDetailsView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class RoadDetailsView : BaseActivity<RoadDetailsViewModel>
    {
        protected override int LayoutId() { return Resource.Layout.activity_roaddetails; }

        protected override bool ShowBusyIndicator { get => true; }
    }
}
