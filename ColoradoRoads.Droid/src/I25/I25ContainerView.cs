/*
 * Portrait-only activity for the I-25 screen, bound to I25ContainerViewModel. It reuses
 * CurrentTravelInfoBaseView and supplies only the I-25 icon as its home icon.
 */
using Android.OS;
using Android.Support.V7.Widget;
using ColoradoRoads.Droid.Activities;
using ColoradoRoads.Droid.Base;
using ColoradoRoads.Platform;
using ColoradoRoads.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace ColoradoRoads.Droid.I25
{
    [Android.App.ActivityAttribute(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class I25ContainerView : CurrentTravelInfoBaseView<I25ContainerViewModel>
    {
        protected override int HomeIconId()
        {
            return Resource.Drawable.icn_top_i25;
        }
    }
}
