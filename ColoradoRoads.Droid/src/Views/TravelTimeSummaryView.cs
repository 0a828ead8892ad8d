using Android.App;
using ColoradoRoads.ViewModels;

namespace ColoradoRoads.Droid.Views
{
    /// <summary>
    /// Portrait only; both directions' segments, one list under the other.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class TravelTimeSummaryView : BaseActivity<TravelTimeSummaryViewModel>
    {
        protected override bool ShowBusyIndicator { get => true; }

        protected override int LayoutId() { return Resource.Layout.view_travel_time_summary; }
    }
}
