/*
 * Turns raw road-condition notices into display-ready items. Each notice gets its icon and
 * MvxColor palettes filled in place. It is then wrapped in a BehaviorItemHolder whose select
 * command passes that notice to a caller-supplied handler. PrepareData runs these steps after a
 * REST call and can merge in previously shown items before wrapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ColoradoRoads.Interfaces;
using MvvmCross.Platform.UI;
using MvvmCross.Core.ViewModels;
using ColoradoRoads.Helpers;
using TeldaTro.Plugins.Utils;

namespace ColoradoRoads.Models
{
	public static class RoadConditionNotificationEx
    {
		public static Task<List<IBannerMarker>> NormalizeList<TModel>(this List<TModel> This)
            where TModel : IBannerMarker
        {
            // Runs on the thread pool; a null or empty list yields a new empty list rather than
            // null.
            return Task.Run(() => This?.Any() == true? This.Select(Normalize).ToList() : new List<IBannerMarker>());
        }

        public static IBannerMarker Normalize<TModel>(this TModel This)
            where TModel : IBannerMarker
        {
            // Works only on RoadConditionNotification instances: the object is updated in place
            // and returned, not copied.
            var roadCondition = This as RoadConditionNotification;
            roadCondition.Icon = roadCondition.GetIcon();
            roadCondition.ColorsForSlider = roadCondition.GetSliderColors().ToMvxColor();
            roadCondition.ColorsForList = roadCondition.GetListColors().ToMvxColor();
            return roadCondition;
        }

        /// <summary>
        /// Normalizes each notification and wraps it with a select command that hands it to the
        /// handler.
        /// </summary>
        public static List<BehaviorItemHolder<IBannerMarker>> Normalize(this IEnumerable<RoadConditionNotification> This,
            Func<RoadConditionNotification, Task> handler)
        {
            return This.Select(model => new BehaviorItemHolder<IBannerMarker>(model.Normalize())
            {
                SelectItemCommand = new MvxAsyncCommand(() => handler(model))
            }).ToList();
        }

        public static List<BehaviorItemHolder<IBannerMarker>> Normalize(this IEnumerable<RoadConditionNotification> This,
            Action<RoadConditionNotification> handler)
        {
            // Adapts a synchronous handler by running it and then returning a completed task.
            return This.Normalize(model =>
            {
                handler(model);
                return Task.CompletedTask;
            });
        }

        public static List<MvxColor> ToMvxColor(this string[] This)
        {
            // Each hex string such as #303846 becomes one opaque color: the first three components
            // from HexToComponentColor are used as red, green and blue, and alpha is fixed at 255.
            return This.Select(
                    strColor =>
                            new List<int>(DecimalUtil.HexToComponentColor(strColor)))
                    .Select(colours => new MvxColor(colours[0], colours[1], colours[2], 255)).ToList();
        }

        public static async Task<List<BehaviorItemHolder<TModel>>> PrepareData<TModel>(
	        Func<Task<List<RoadConditionNotification>>> restApiCall,
				Func<RoadConditionNotification, Task> HandleSelectItemAction,
	        Func<List<TModel>> bannersModel = null,
	        int offset = -1)
            where TModel : IBannerMarker
        {
            // ConfigureAwait(false) lets the rest of this method run off the caller's context.
            var list = await restApiCall().ConfigureAwait(false);
            var banners = await list.NormalizeList();

            var bm = bannersModel?.Invoke() ?? new List<TModel>();
            var oldItems = bm.Cast<IBannerMarker>().ToList();
            // Old items are merged only when some exist, at least two new banners arrived and
            // offset is positive; the merge point is half the new count, e.g. 5 banners give 2.
            if (oldItems.Any() && banners.Count >= 2 && offset > 0)
            {
                banners = banners.MergeWith(oldItems, banners.Count / 2);
            }
            
            // Each item is cast to TModel for the holder and to RoadConditionNotification for its
            // command, so merged old items must be both.
            return banners?.Select(model => new BehaviorItemHolder<TModel>((TModel)model)
            {
                SelectItemCommand = new MvxAsyncCommand(() => HandleSelectItemAction((RoadConditionNotification)model))
            }).ToList();
        }
    }
}
