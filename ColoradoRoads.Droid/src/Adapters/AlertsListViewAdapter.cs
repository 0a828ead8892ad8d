/*
 * Picks a row layout for each list item in an MvvmCross adapter. Both the recycle path and the
 * create path drop the caller's templateId and ask DefineItemTemplate, so each row's layout comes
 * from its item's data model.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using ColoradoRoads.Models;
using MvvmCross.Platform.Core;
using ColoradoRoads.Interfaces;
using MvvmCross.Binding.Droid.Views;
using ColoradoRoads.Enums;

namespace ColoradoRoads.Droid.Adapters
{
    public class AlertsListViewAdapter : MvxAdapterWithChangedEvent
    {    
        public AlertsListViewAdapter(Context context) : base(context)
        {
        }

        /// <summary>
        /// Used by the Xamarin runtime when it wraps an existing Java instance of this adapter.
        /// </summary>
        protected AlertsListViewAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override View GetBindableView(View convertView, object source, ViewGroup parent, int templateId)
        {
            templateId = DefineItemTemplate(source);

            return base.GetBindableView(convertView, source, parent, templateId);
        }

        protected override IMvxListItemView CreateBindableView(object source, ViewGroup parent, int templateId)
        {
            templateId = DefineItemTemplate(source);
            var view = base.CreateBindableView(source, parent, templateId);
            view.DataContext = source;

            return view;
        }

        /// <summary>
        /// Banner items get the footer layout and everything else is an alert row. Items must be
        /// BehaviorItemHolder of IBannerMarker.
        /// </summary>
        static int DefineItemTemplate(object source)
        {
            // A source that is null or not a BehaviorItemHolder<IBannerMarker> makes the cast
            // null, so reading DataModel throws; any other model just gives null here.
            var banner = (source as BehaviorItemHolder<IBannerMarker>).DataModel as New.CommonBannerModel;
            if (banner != null)
            {
                return Resource.Layout.FooterBanner;
            }
            
          return Resource.Layout.AlertListItem;
        }
    }
}
