/*
 * A list view that, when built from a layout file, gets an adapter choosing sticker rows by type;
 * code that builds it directly can pass any other adapter.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using ColoradoRoads.Droid.Adapters;
using MvvmCross.Binding.Droid.Views;

namespace ColoradoRoads.Droid.Controlls
{
    public class StickersListView : AdaptiveMvxListView
    {
        /// <summary>
        /// Wraps an existing Java object for the runtime and builds no adapter of its own.
        /// </summary>
        protected StickersListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public StickersListView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs, adapter)
        {
        }

        /// <summary>
        /// The XML inflation path creates its own StickersListAdapter.
        /// </summary>
        public StickersListView(Context context, IAttributeSet attrs) : this(context, attrs, new StickersListAdapter(context))
        {
        }
    }
}
