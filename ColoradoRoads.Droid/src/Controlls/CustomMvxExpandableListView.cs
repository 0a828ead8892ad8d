/*
 * Expandable list view, backed by a CustomMvxExpandableListAdapter, that reports through
 * PropertyChanged whether it is scrolled to its top. The constructor turns off transcript
 * scrolling, fast scroll and the vertical scroll bar, then registers the view as its own scroll
 * listener, which feeds OnScroll.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using ColoradoRoads.Droid.Adapters;
using MvvmCross.Binding.Droid.Views;

namespace ColoradoRoads.Droid.Controlls
{
	public class CustomMvxExpandableListView : MvxExpandableListView, AbsListView.IOnScrollListener, INotifyPropertyChanged
	{
		protected CustomMvxExpandableListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public CustomMvxExpandableListView(Context context, IAttributeSet attrs)
			: this(context, attrs, 0)
		{
		}

		public CustomMvxExpandableListView(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, new CustomMvxExpandableListAdapter(context))
		{
			TranscriptMode = TranscriptMode.Disabled;
			FastScrollEnabled = false;
			SmoothScrollbarEnabled = true;
			VerticalScrollBarEnabled = false;
			SetOnScrollListener(this);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
		{
			int topViewTopMargin = ChildCount == 0 ? 0 : GetChildAt(0).Top;
			// This uses the same rule as AdaptiveMvxListView: true only when row 0 is first and
			// its top is at or below the list top. A 10 px scroll into row 0 gives false.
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
				// Unchanged values raise no event.
				if (_isSwipeToRefreshControllEnabled == value)
					return;

				_isSwipeToRefreshControllEnabled = value;
				OnPropertyChanged("IsSwipeToRefreshControllEnabled");
			}
		}

		public virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
