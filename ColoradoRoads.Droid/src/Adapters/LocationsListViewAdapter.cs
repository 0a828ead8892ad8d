/*
 * Chooses a row layout for each item of a bound list. A holder whose model is a common banner gets
 * the footer banner layout, and every other item gets the location row layout. Both view paths,
 * reuse and creation, replace the template id they are given with this choice.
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
    public class LocationsListViewAdapter : MvxAdapterWithChangedEvent
    {
        public LocationsListViewAdapter(Context context) : base(context)
        {
        }

        /// <summary>
        /// The Xamarin runtime uses this constructor to wrap an existing Java peer object.
        /// </summary>
        protected LocationsListViewAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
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
        /// Example: a holder wrapping a CommonBannerModel gives FooterBanner, and a holder wrapping
        /// any other IBannerMarker gives LocationListItem.
        /// </summary>
        static int DefineItemTemplate(object source)
        {
            var banner = (source as BehaviorItemHolder<IBannerMarker>).DataModel as New.CommonBannerModel;
            if (banner != null)
            {
                return Resource.Layout.FooterBanner;
            }
           
            return Resource.Layout.LocationListItem;
        }
    }
}
