using Android.App;
using ColoradoRoads.ViewModels;

namespace ColoradoRoads.Droid.Views
{
    /// <summary>
    /// Portrait only; lists the stickers of one road work segment.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class RoadWorkDetailsView : BaseActivity<RoadWorkDetailsViewModel>
    {
        protected override int LayoutId() { return Resource.Layout.view_roadwork_details; }
    }
}
