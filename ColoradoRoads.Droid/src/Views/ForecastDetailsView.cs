using Android.App;
using ColoradoRoads.ViewModels;

namespace ColoradoRoads.Droid.Views
{
    /// <summary>
    /// Portrait only; shows the busy indicator while the forecast loads.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ForecastDetailsView : BaseActivity<ForecastDetailsViewModel>
    {
        protected override bool ShowBusyIndicator { get => true; }

        protected override int LayoutId() { return Resource.Layout.view_forecast_details; }
    }
}
