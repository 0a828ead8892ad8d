using System;
using System.Collections;
using System.Collections.Specialized;
using Android.Content;
using Android.Runtime;
using MvvmCross.Binding.Droid.Views;

namespace ColoradoRoads.Droid
{
	/// <summary>
	/// MvxAdapter that raises DataSetChanged once its items have been replaced or their collection
	/// has changed, so a list can resize itself to the new rows.
	/// </summary>
	public class MvxAdapterWithChangedEvent : MvxAdapter
	{
		public MvxAdapterWithChangedEvent(Context context) : base(context)
		{
		}

		protected MvxAdapterWithChangedEvent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public event EventHandler<NotifyCollectionChangedEventArgs> DataSetChanged;

		protected override void SetItemsSource(IEnumerable value)
		{
			base.SetItemsSource(value);
			// A new source counts as a reset of the whole list.
			DataSetChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		protected override void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			base.OnItemsSourceCollectionChanged(sender, e);
			DataSetChanged?.Invoke(this, e);
		}
	}
}
