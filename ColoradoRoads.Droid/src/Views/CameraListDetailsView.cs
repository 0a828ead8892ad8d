using Android.App;
using ColoradoRoads.ViewModels;

namespace ColoradoRoads.Droid.Views
{
    /// <summary>
    /// Portrait only; one camera's image and description.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CameraListDetailsView : BaseActivity<CameraListDetailsViewModel>
    {
        protected override int LayoutId() { return Resource.Layout.view_camera_details; }
    }
}
