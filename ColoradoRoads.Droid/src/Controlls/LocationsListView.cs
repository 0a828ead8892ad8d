/*
 * A list view that uses a LocationsListViewAdapter when it is inflated from layout XML, unless a
 * caller supplies another adapter through the three-argument constructor.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using ColoradoRoads.Droid.Adapters;
using MvvmCross.Binding.Droid.Views;
using System;

namespace ColoradoRoads.Droid.Controlls
{
    public class LocationsListView : AdaptiveMvxListView
    {
        protected LocationsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public LocationsListView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs, adapter)
        {
        }

        public LocationsListView(Context context, IAttributeSet attrs) : this(context, attrs, new LocationsListViewAdapter(context))
        {
        }

        /// <summary>
        /// Hides the base Adapter with a typed one. It gives null when the adapter in place is not
        /// a LocationsListViewAdapter, for example one passed to the three-argument constructor.
        /// </summary>
        public new LocationsListViewAdapter Adapter
        {
            get
            {
                return base.Adapter as LocationsListViewAdapter;
            }
        }
    }
}
