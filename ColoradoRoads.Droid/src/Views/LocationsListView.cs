using Android.App;
using ColoradoRoads.ViewModels;

namespace ColoradoRoads.Droid.Views
{
    /// <summary>
    /// Portrait only; shows the busy indicator while the locations load. Not to be confused with
    /// the Controlls.LocationsListView list it shows them in.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class LocationsListView : BaseActivity<LocationsListViewModel>
    {
        protected override bool ShowBusyIndicator { get => true; }

        protected override int LayoutId() { return Resource.Layout.view_locations_list; }
    }
}
