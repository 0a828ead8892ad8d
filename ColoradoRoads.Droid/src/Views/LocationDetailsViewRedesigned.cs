/*
 * Portrait-only activity for the redesigned location details screen, bound to
 * LocationDetailsViewModelRedesigned. It inflates the matching layout and turns on the busy
 * indicator by returning true from ShowBusyIndicator.
 */
using ColoradoRoads.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace ColoradoRoads.Droid.Views
{
    [Android.App.Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class LocationDetailsViewRedesigned : BaseActivity<LocationDetailsViewModelRedesigned>
    {
        protected override int LayoutId()
        {
            return Resource.Layout.LocationDetailsViewRedesigned;
        }

        protected override bool ShowBusyIndicator
        {
            get
            {
                return true;
            }
        }
    }
}
