/*
 * List view that sizes itself to fit its rows whenever its adapter reports a data-set change, and
 * tells bound listeners whether the list is scrolled to its top. Init weakly subscribes to the
 * adapter's DataSetChanged event and registers the view as its own scroll listener; Dispose
 * releases that subscription. OnScroll recomputes IsSwipeToRefreshControllEnabled, which raises
 * PropertyChanged only when the value flips.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.WeakSubscription;

namespace ColoradoRoads.Droid.Controlls
{
	public class AdaptiveMvxListView : MvxListView, AbsListView.IOnScrollListener, INotifyPropertyChanged
	{
		IDisposable _subscription = null;

		/// <summary>
		/// This constructor does not call Init, so a view created through it has no data-set
		/// subscription and no scroll listener.
		/// </summary>
		protected AdaptiveMvxListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public AdaptiveMvxListView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs, adapter)
		{
			Init();
		}

		public AdaptiveMvxListView(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapterWithChangedEvent(context))
		{
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public MvxAdapterWithChangedEvent Adapter
		{
			get { return base.Adapter as MvxAdapterWithChangedEvent; }
		}

		void Init()
		{
			//Throws exceptions on Android L if not disposed.  If we dispose then we do not receive events.
			_subscription = Adapter.WeakSubscribe(nameof(Adapter.DataSetChanged), (object a, NotifyCollectionChangedEventArgs b) =>
			{
				// With rows, the height is fixed to the summed row heights. With no rows, the list
				// fills its parent instead.
				if (Adapter.Count > 0)
				{
					LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
					SetListViewHeightBasedOnChildren();
				}
				else
				{
					LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
				}
			});
			SetOnScrollListener(this);
		}

		void SetListViewHeightBasedOnChildren()
		{
			var adapter = Adapter;
			if (adapter == null || LayoutParameters == null) return;

			int desiredWidth = MeasureSpec.MakeMeasureSpec(Width, MeasureSpecMode.Unspecified);
			int totalHeight = 0;
			View view = null;
			for (int i = 0; i < adapter.Count; i++)
			{
				view = adapter.GetView(i, view, this);
				if (i == 0)
				{
					// Setting listview item in adapter
					view.LayoutParameters = new ViewGroup.LayoutParams(desiredWidth, ViewGroup.LayoutParams.MatchParent);
				}
				// Setting item width and height
				view.Measure(desiredWidth, 0);
				totalHeight += view.MeasuredHeight;
			}

			var parameters = LayoutParameters;
			// The total is the row heights plus the dividers between rows. For example, three rows
			// of 100 px with a 2 px divider give 300 + 2 × 2 = 304. This method is only reached
			// when Count > 0.
			parameters.Height = totalHeight + (DividerHeight * (adapter.Count - 1));
			LayoutParameters = parameters;
		}

		public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
		{
			// This is true only at the very top: the first visible item is 0 and its top edge is
			// not above the list. Scrolling 10 px into row 0 gives Top -10, so the result is
			// false. An empty list counts as being at the top.
			int topViewTopMargin = ChildCount == 0 ? 0 : GetChildAt(0).Top;
			IsSwipeToRefreshControllEnabled = firstVisibleItem == 0 && topViewTopMargin >= 0;
		}

		public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
		{

		}

		bool _isSwipeToRefreshControllEnabled;
		public bool IsSwipeToRefreshControllEnabled
		{
			get
			{
				return _isSwipeToRefreshControllEnabled;
			}
			set
			{
				// Setting the same value again raises no event, so bindings see each change
				// exactly once.
				if (_isSwipeToRefreshControllEnabled == value)
					return;

				_isSwipeToRefreshControllEnabled = value;
				OnPropertyChanged("IsSwipeToRefreshControllEnabled");
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_subscription?.Dispose();
				_subscription = null;
			}

			base.Dispose(disposing);
		}

		public virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
