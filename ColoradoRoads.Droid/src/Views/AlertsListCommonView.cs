/*
 * Portrait-only activity that shows the common alerts list layout for its view model, with the
 * base class's busy indicator turned on.
 */
using Android.App;
using ColoradoRoads.ViewModels;

namespace ColoradoRoads.Droid.Views
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]

    public class AlertsListCommonView : BaseActivity<AlertsListCommonViewModel>
    {
        protected override bool ShowBusyIndicator { get => true; }

        protected override int LayoutId() { return Resource.Layout.view_alert_list_common; }
    }
}
