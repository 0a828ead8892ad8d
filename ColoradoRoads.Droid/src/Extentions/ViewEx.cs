using System;
using Android.App;
using Android.Gms.Ads;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using ColoradoRoads.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform;
using System.Linq.Expressions;

namespace ColoradoRoads.Droid.Extentions
{
	public static class ViewEx
	{
		//Progress Dialog
		public static void InitLoaderOverlay(this IBaseActivity This, ViewModelBase ViewModel)
		{
			if (ViewModel == null) return;

			// Shows the overlay when the view model turns Load and dismisses it when it turns
			// None.
			This.AddLinqBinding(ViewModel, vm => vm.BusyState, (BusyState BusyState) =>
			{
				switch (BusyState)
				{
					case BusyState.Load:
						// A dialog already showing is reused, so repeated Load values never stack
						// overlays.
						if (This.ProgressDialog != null) return;

						var dialog = new Android.App.Dialog(This.Current, 16842873);
						dialog.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
						dialog.Show();
						dialog.SetContentView(Resource.Layout.Progress_Dialog_Custom);

						ProgressBar ProgressBar = dialog.FindViewById<ProgressBar>(Resource.Id.progressBar);
						ProgressBar.IndeterminateDrawable.SetColorFilter(Color.ParseColor("#2e3544"), PorterDuff.Mode.Multiply);

						// The overlay cannot be cancelled by the user; it only goes away when
						// BusyState becomes None.
						dialog.SetCancelable(false);
						This.ProgressDialog = dialog;
						break;
					case BusyState.None:
						var activity = This.Current;
						// Dismissal is posted to the UI thread because the busy state may change
						// from a background thread.
						activity.RunOnUiThread(() =>
						{
							This.ProgressDialog?.Dismiss();
							This.ProgressDialog = null;
						});
						break;
				}
			});
		}

		/// <summary>
		/// Target may be a View or an Activity; the banner is looked up by resId in whichever it
		/// is.
		/// </summary>
		public static void AddBanner(this object Target, int resId, string unitId)
		{
			//Adding test id's like described here https://developers.google.com/admob/android/test-ads
			var request = new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID_1").AddTestDevice(Mvx.Resolve<Platform.IPlatform>().DeviceId).AddTestDevice("TEST_DEVICE_ID_2").Build();

			var view = Target as View;
			AdView adHeader = null;
			if (view != null)
			{
				adHeader = view.FindViewById<AdView>(resId);
			}
			else
			{
				adHeader = (Target as Activity).FindViewById<AdView>(resId);
			}

			// When no AdView with that id exists, nothing is requested.
			if (adHeader != null)
			{
				adHeader.AdUnitId = unitId;
				adHeader.AdSize = AdSize.Banner;

				if (adHeader != null)
					adHeader.LoadAd(request);
			}
		}
	}
}
