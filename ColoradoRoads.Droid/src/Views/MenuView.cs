using Android.App;
using ColoradoRoads.ViewModels;

namespace ColoradoRoads.Droid.Views
{
    /// <summary>
    /// Portrait only; lists the screens the menu opens.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MenuView : BaseActivity<MenuViewModel>
    {
        protected override int LayoutId() { return Resource.Layout.view_menu; }
    }
}
