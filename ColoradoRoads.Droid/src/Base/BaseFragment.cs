/*
 * A generic base for MvvmCross fragments bound to a ViewModelBase. OnCreateView inflates the
 * LayoutRes layout with binding support, then runs InitObjects and InitBindings in that order, so
 * subclasses can find their controls before binding them. Resume, pause and destroy are passed on
 * to the view model whenever one is set. Subscriptions that subclasses add to _subscriptions are
 * disposed once, in Dispose, together with the weak activity reference.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using ColoradoRoads.Droid.Extentions;
using ColoradoRoads.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform;

namespace ColoradoRoads.Droid.Base
{
	[Preserve(AllMembers = true)]
	public abstract class BaseFragment<TViewModel> : MvxFragment<TViewModel>, IBaseActivity, IMvxBindingContextOwner
		where TViewModel : ViewModelBase
	{
		/// <summary>
		/// Set to the attached activity in OnAttach and cleared in Dispose; being weak, it does not
		/// keep the activity alive after the fragment is detached.
		/// </summary>
		private WeakReference _weaklistener;

		protected View _view;
		protected List<IDisposable> _subscriptions = new List<IDisposable>();

		private bool _disposed;

		public BaseFragment()
		{
			Mvx.Trace($"Fragment {GetType().Name} created");
		}

		protected abstract int LayoutRes { get; }

		// IBaseActivity interface
		public string Title
		{
			// The setter discards the value, so a title sent through IBaseActivity has no effect
			// on a fragment.
			set { }
		}

		// Progress Dialog interface
		public Dialog ProgressDialog { get; set; }

		public Context Context => Activity;
		protected virtual bool ShowBusyIndicator => false;

		public Activity Current => Activity;

		#region Lifecycle events

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);

			_weaklistener = new WeakReference(Activity);
		}

		#endregion
		#region Public facing

		protected virtual int AdViewResourceId => -1;
		protected virtual string AdViewUnitId => null;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The base view is discarded; the returned view is the binding-inflated LayoutRes,
			// inflated without a parent container.
			var view = base.OnCreateView(inflater, container, savedInstanceState);
			_view = this.BindingInflate(LayoutRes, null);

			InitObjects();
			InitBindings();

			return _view;
		}


		public override void OnResume()
		{
			base.OnResume();
			OnDefaultResume();
		}

		protected virtual void OnDefaultResume()
		{
			ViewModel?.OnResume();
		}

		public override void OnPause()
		{
			// The view model is paused before the base pause, which mirrors OnResume, where it is
			// resumed only after the base resume.
			ViewModel?.OnPause();
			base.OnPause();
		}

		public override void OnDestroy()
		{
			ViewModel?.OnDestroy();
			base.OnDestroy();
		}

		#endregion

		#region Methods to Override

		protected virtual void InitObjects()
		{
			// OVERRIDE and inflate your controls and init objects here
		}

		#endregion

		#region Other methods

		protected virtual void InitBindings()
		{
			// OVERRIDE and inflate your controls and init objects here
			if (ShowBusyIndicator && ViewModel != null)
			{
				// The loader overlay needs a view model to watch, so it is skipped when ViewModel
				// is still null even if ShowBusyIndicator is true.
				this.InitLoaderOverlay(ViewModel);
			}
		}

		#endregion

		#region IDisposable Support

		protected override void Dispose(bool disposing)
		{
			// The _disposed flag makes a second call skip the cleanup, while base.Dispose still
			// runs every time.
			if (!_disposed)
			{
				if (disposing)
				{
					_subscriptions?.ForEach(sub => { sub.Dispose();});
					// Nulling the list means later calls go through the null-conditional on the
					// line above and do nothing.
					_subscriptions = null;
					_weaklistener = null;
				}
				_disposed = true;
			}
			base.Dispose(disposing);
		}

		~BaseFragment()
		{
			// The finalizer passes false, so managed subscriptions are not touched from the
			// finalizer thread.
			Dispose(false);
		}

		#endregion
	}
}
