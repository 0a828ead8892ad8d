/*
 * Feeds segment holders to an expandable list: each group is one holder, and its children are the
 * items of that holder's model. SetItemsSource flattens the bound source into one list of groups
 * and passes that list, not the source, to the base adapter. While the source raises change
 * events, the adapter stays subscribed and rebuilds the groups on each change. Every view path
 * picks its layout from the item's runtime type, so the template ids passed in are ignored.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using ColoradoRoads.Models;
using ColoradoRoads.New;
using ColoradoRoads.ViewModels.I70;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace ColoradoRoads.Droid.Adapters
{
    public class CustomMvxExpandableListAdapter : MvxExpandableListAdapter
    {
        /// <summary>
        /// Every group and child position indexes into this list, so it must be filled before the
        /// list view asks for any view.
        /// </summary>
        List<BehaviorItemHolder<Segment>> data;
        /// <summary>
        /// The source that is currently subscribed to, kept so that its handler can be removed when
        /// a different source arrives.
        /// </summary>
        INotifyCollectionChanged directions;

        public CustomMvxExpandableListAdapter(Context context) : base(context)
        {
        }


        /// <summary>
        /// Items arrive as segment holders, or as one list of them per direction (the Road Work
        /// tab's DirectionSegmentItemsHolderCollection), shown one after another. A null value is
        /// ignored, so the previous data stays in place.
        /// </summary>
        protected override void SetItemsSource(System.Collections.IEnumerable value)
        {
            if (value != null)
            {
                data = new List<BehaviorItemHolder<Segment>>();
                // Example: a source holding two lists [h1, h2] and [h3] gives the groups h1, h2,
                // h3. A plain holder h4 is kept as it is, and any item that is not a segment
                // holder is dropped.
                data.AddRange(value.Cast<object>().SelectMany(item => item as IEnumerable<object> ?? new[] { item }).OfType<BehaviorItemHolder<Segment>>());
                // A collection that is filled after binding is read again on each change.
                if (!ReferenceEquals(directions, value))
                {
                    if (directions != null) directions.CollectionChanged -= OnDirectionsChanged;
                    directions = value as INotifyCollectionChanged;
                    if (directions != null) directions.CollectionChanged += OnDirectionsChanged;
                }

                base.SetItemsSource(data);
            }
        }

        void OnDirectionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The collection may change on a worker thread; the list is only touched on the UI
            // thread.
            Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(() => SetItemsSource(sender as System.Collections.IEnumerable));
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            var holder = data[groupPosition];
            // The model keeps whether its group is open, so the group layout can show that state.
            holder.DataModel.IsExpanded = isExpanded;

            return GetBindableView(convertView, holder, parent, 0);
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
           // With no view to reuse, a new bindable view is built and its Android view is returned.
           // Otherwise the old view is bound again to the child item.
           if (convertView == null)
            {
                return CreateBindableView(data[groupPosition].DataModel.Items[childPosition], parent, 0).Content;
           }
           else
            {
                return GetBindableView(convertView, data[groupPosition].DataModel.Items[childPosition], parent, 0);
            }
        }

        public override int GetChildrenCount(int groupPosition)
        {
           return data[groupPosition].DataModel.Items.Count;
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

        static int DefineItemTemplate(object source)
        {
            if (source is ExitSticker)
            {
                return Resource.Layout.ExitListItem;
            }
            if (source is AlertSticker)
            {
                return Resource.Layout.AlertListItem;
            }
            if (source is BehaviorItemHolder<Segment>)
            {
                return Resource.Layout.SegmentListItem;
            }
            
            return -1;
        }
    }
}
