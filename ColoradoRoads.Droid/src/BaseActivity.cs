/*
 * A generic base for AppCompat activities bound to a ViewModelBase. OnCreate makes sure MvvmCross
 * is set up, sets the layout, configures the toolbar when the layout has one, and then runs
 * InitObjects and InitBindings. While the activity is resumed, it listens on the main thread for
 * messenger messages that ask for a video or an image to be shown in a full-screen dialog. Those
 * subscriptions are dropped again on pause, so only the foreground activity reacts. Lifecycle
 * calls go on to the view model, and OnDestroy releases the toolbar, the progress dialog and the
 * view model.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using ColoradoRoads.Droid.Controlls;
using ColoradoRoads.Droid.Extentions;
using ColoradoRoads.Messages;
using ColoradoRoads.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.FullFragging.Fragments;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Plugins.Messenger;
using Plugin.Permissions;
using Object = Java.Lang.Object;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace ColoradoRoads.Droid
{
	[Preserve(AllMembers = true)]
	public abstract class BaseActivity<TViewModel> : MvvmCross.Droid.Support.V7.AppCompat.MvxAppCompatActivity<TViewModel>, IBaseActivity, IMvxBindingContextOwner where TViewModel : ViewModelBase
	{
		/// <summary>
		/// A platform theme resource id, given to the Dialog constructor for both modal dialogs.
		/// </summary>
		private const int FullScreenDialogTheme = 16973930;

		protected List<IDisposable> _subscriptions = new List<IDisposable>();

		/// <summary>
		/// Stays null when the layout has no view with the action_bar id; the code below checks for
		/// that.
		/// </summary>
		public Toolbar toolbar;
		private VideoPlayer _videoView;
		private Dialog _dialog;
		private bool _disposed;

		protected abstract int LayoutId();

		protected virtual int MenuId()
		{
			// OnCreateOptionsMenu inflates whatever this returns unless it is -1, so an override
			// can return -1 to add no base menu.
			return HasToShowHamburger ? Resource.Menu.main : Resource.Menu.empty;
		}

		protected virtual int HomeIconId()
		{
			// OnCreate only calls SetHomeAsUpIndicator for values above -1, so -1 keeps the
			// default up arrow.
			return -1; //not to display one
		}

		// Progress Dialog interface
		public Dialog ProgressDialog { get; set; }

		public Activity Current => this;
		protected virtual bool ShowBusyIndicator => false;

		protected virtual bool HasToShowHamburger => false;

		protected override void OnCreate(Bundle bundle)
		{
			// MvvmCross must be initialized before base.OnCreate, which is where the
			// MvxAppCompatActivity base sets up the view model and binding context.
			var setup = MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext);
			setup.EnsureInitialized();
			base.OnCreate(bundle);
			OverridePendingTransition(Resource.Animation.fadein, Resource.Animation.fadeout);

			SetContentView(LayoutId());
			toolbar = FindViewById<Toolbar>(Resource.Id.action_bar);

			//Don't show Put on screen behind the Toolbar.
			if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
			{
				var view = FindViewById<View>(Resource.Id.toolbar_shadow);
				// Not every layout contains the shadow view, hence the null check.
				if (view != null)
				{
					view.Visibility = ViewStates.Gone;
				}
			}

			//toolbar can be missed in some screens ie. if a custom toolbar is composed with viewToolbarHolder
			if (toolbar != null)
			{
				SetSupportActionBar(toolbar);

				if (HomeIconId() > -1)
				{
					SupportActionBar.SetHomeAsUpIndicator(HomeIconId());
				}

				SupportActionBar.SetDisplayShowHomeEnabled(true);
				SupportActionBar.SetDisplayHomeAsUpEnabled(true);
				SupportActionBar.SetDisplayShowTitleEnabled(true);
			}

			// Controls are created first so that InitBindings can bind them.
			InitObjects();
			InitBindings();
		}

		void UseStrict()
		{

		}

		protected override void OnRestart()
		{
			base.OnRestart();
			// Returning to a stopped activity uses a different pair of animations from the first
			// launch in OnCreate.
			OverridePendingTransition(Resource.Animation.fadeout2, Resource.Animation.fadein2);
		}


		protected virtual void InitObjects()
		{
		}

		protected virtual void InitBindings()
		{
			if (ShowBusyIndicator)
			{
				this.InitLoaderOverlay(ViewModel);
			}

			var toolbarTitle = toolbar?.FindViewById<TextView>(Resource.Id.toolbar_title);

			if (toolbarTitle != null)
			{
				// The toolbar title follows the view model's Title property, but only when the
				// toolbar contains a toolbar_title text view.
				this.CreateBinding(toolbarTitle)
					.To<ViewModelBase>(vm => vm.Title)
					.Apply();
			}
		}
		

		/// <summary>
		/// Called on each OnResume and paired with DisposeAllSubscriptions in OnPause, so the list
		/// does not grow across resume and pause cycles.
		/// </summary>
		protected void AddAllSubscriptions()
		{
			_subscriptions.Add(Mvx.Resolve<IMvxMessenger>()
				.SubscribeOnMainThread<ShowVideoModallyMessage>(ShowVideoPlayerFromUrlModally));
			_subscriptions.Add(Mvx.Resolve<IMvxMessenger>()
				.SubscribeOnMainThread<ShowImageModallyMessage>(ShowImageFromUrlModally));
		}

		protected void DisposeAllSubscriptions()
		{
			_subscriptions.ForEach(sub => { sub.Dispose();});
			// Clearing the list, rather than nulling it, keeps it usable for the next OnResume.
			_subscriptions.Clear();
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			if (MenuId() != -1)
			{
				MenuInflater.Inflate(MenuId(), menu); // add base menu resource
			}
			//get any custom added resource.
			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				// The toolbar's home/up button behaves like the back button.
				case Android.Resource.Id.Home:
					OnBackPressed();
					return true;
				case Resource.Id.action_menu:
					ViewModel.ShowMenuCommand.Execute();
					return true;
				default:
					return base.OnOptionsItemSelected(item);
			}
		}


		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
		{
			// Results are handed to the Plugin.Permissions implementation so its pending
			// permission requests can finish; the base method is not called.
			PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
		}

		protected override void OnResume()
		{
			base.OnResume();

			ViewModel.OnResume();

			AddAllSubscriptions();
		}

		protected override void OnPause()
		{
			ViewModel.OnPause();
			DisposeAllSubscriptions();
			base.OnPause();
		}

		protected override void OnDestroy()
		{
			ViewModel.OnDestroy();
			// The view model is released only after it has been told about the destroy.
			ViewModel = null;
			toolbar?.Dispose();
			toolbar = null;
			ProgressDialog?.Dismiss();
			ProgressDialog?.Dispose();
			ProgressDialog = null;
			// After OnPause has run, the list is usually empty already, and disposing an empty
			// list does nothing.
			DisposeAllSubscriptions();
			base.OnDestroy();
		}

		public void ShowFragment(MvxFragment fragment, ViewModelBase viewModel, int frameContentId,
			string tag = null)
		{
			// The view model is assigned before the transaction, so the fragment uses the given
			// instance.
			fragment.ViewModel = viewModel;

			// Posting to the UI thread lets callers on other threads show a fragment; the replace
			// runs asynchronously.
			RunOnUiThread(() =>
			{
				FragmentManager
					.BeginTransaction()
					.Replace(frameContentId, fragment, tag)
					.Commit();
			});
		}

		private void ShowVideoPlayerFromUrlModally(ShowVideoModallyMessage message)
		{
			_videoView = new VideoPlayer(this);
			_videoView.Close += OnVideoClose;
			_dialog = new Dialog(this, FullScreenDialogTheme);
			var drawable = new ColorDrawable(Color.Black) {Alpha = 200};
			_dialog.Window.SetBackgroundDrawable(drawable);
			_dialog.SetContentView(_videoView,
				new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
			// The video URL travels in message.Sender, and playback starts only once the dialog is
			// shown. A Sender that is not a string passes null.
			_dialog.ShowEvent += (s, e) => _videoView.StartWithUrl(message.Sender as string);
			_dialog.Show();
		}

		private void OnVideoClose(object sender, EventArgs args)
		{
			// Raised by the player's own close control; dismissing hides the full-screen video
			// dialog.
			_dialog.Dismiss();
		}

		private void ShowImageFromUrlModally(ShowImageModallyMessage message)
		{
			var view = LayoutInflater.From(this).Inflate(Resource.Layout.modal_image_layout, null);
			_dialog = new Dialog(this, FullScreenDialogTheme);
			var drawable = new ColorDrawable(Color.Black) {Alpha = 200};
			_dialog.Window.SetBackgroundDrawable(drawable);
			_dialog.SetContentView(view,
				new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
			// The image URL also comes from message.Sender, and loading starts once the dialog is
			// visible; the close icon dismisses the same dialog.
			_dialog.ShowEvent += (s, e) => view.FindViewById<PreLoaderMvxImageView>(Resource.Id.modalImage).ImageUrl = message.Sender as string;
			view.FindViewById(Resource.Id.modalCloseImage).Click += (s, a) => _dialog.Dismiss();
			_dialog.Show();
		}

		protected override void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
					// Only the most recent player and dialog are still referenced, so those are
					// the ones released here.
					_videoView?.Dispose();
					_videoView = null;
					_dialog?.Dispose();
					_dialog = null;
					DisposeAllSubscriptions();
				}
				_disposed = true;
			}
			base.Dispose(disposing);
		}

		~BaseActivity()
		{
			Dispose(false);
		}

		// String IBaseActivity.Title
		string IBaseActivity.Title { set { Title = value; } }
	}
}
