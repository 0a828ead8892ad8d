/*
 * A list view that uses an AlertsListViewAdapter when it is inflated from layout XML. A caller can
 * supply any other adapter through the three-argument constructor.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using ColoradoRoads.Droid.Adapters;
using ColoradoRoads.Droid.Converters;
using MvvmCross.Binding.Droid.Views;

namespace ColoradoRoads.Droid.Controlls
{
    public class AlertsListView : AdaptiveMvxListView
    {
        /// <summary>
        /// The Xamarin runtime uses this constructor to wrap an existing Java peer.
        /// </summary>
        protected AlertsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public AlertsListView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs, adapter)
        {
        }

        public AlertsListView(Context context, IAttributeSet attrs) : this(context, attrs, new AlertsListViewAdapter(context))
        {
        }
    }
}
