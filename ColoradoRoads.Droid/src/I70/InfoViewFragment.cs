/*
 * Fragments for the three road tabs, each built on RoadSpecificFragmentBase with its own view
 * model. InfoViewFragment shows a paged carousel of road-condition notices with a dot tab strip;
 * the carousel's items and its per-page wait time are bound to the view model, and FillTopPager
 * styles each page as the adapter inflates it. RoadWorksViewFragment sends tapped segment rows to
 * the view model's SelectedItem command. FavoritesViewFragment only chooses its layout and turns
 * on the busy indicator.
 */
using ColoradoRoads.Droid.Base;
using ColoradoRoads.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Android.OS;
using Android.Views;
using ColoradoRoads.Models;
using Square.Picasso;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform.WeakSubscription;
using ColoradoRoads.Droid.Utils;
using MvvmCross.Platform.UI;
using ColoradoRoads.Droid.Adapters;
using Android.Support.V4.View;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Support.Design.Widget;
using MvvmCross.Binding.Droid.Views;

namespace ColoradoRoads.Droid.I70
{
    public class InfoViewFragment : RoadSpecificFragmentBase<InfoViewModel>
    {
        ViewPager topPager;
        CarouselViewAdapter topPagerAdapter;

        protected override bool ShowBusyIndicator
        {
            get
            {
                return true;
            }
        }

        protected override int LayoutRes
        {
            get
            {
                return Resource.Layout.Header;
            }
        }

        protected override void InitObjects()
        {
            base.InitObjects();

            topPager = _view.FindViewById<ViewPager>(Resource.Id.topPager);
            // The adapter inflates the Chuck layout for each page and calls FillTopPager with that
            // page and its item.
            topPagerAdapter = new CarouselViewAdapter(this.Context, topPager, Resource.Layout.Chuck, FillTopPager);
            topPager.Adapter = topPagerAdapter;
            // Because padding is not clipped, neighbouring pages can show at the edges. PageMargin
            // adds a 5 px gap between pages.
            topPager.SetClipToPadding(false);
            topPager.PageMargin = 5;

            TabLayout tabLayout = _view.FindViewById<TabLayout>(Resource.Id.tabLayout);
            // Passing true makes the tab strip rebuild its dots whenever the adapter's data
            // changes, so the dot count follows the list.
            tabLayout.SetupWithViewPager(topPager, true);

        }

        protected override void InitBindings()
        {
            base.InitBindings();

            var set = this.CreateBindingSet<InfoViewFragment, InfoViewModel>();

            set.Bind(topPagerAdapter).For(adapter => adapter.DataSource).To(vm => vm.NotificationModelsList);
            set.Bind(topPagerAdapter).For(adapter => adapter.SecondsForWait).To(vm => vm.TopSliderSecondForWait);
  
            set.Apply();
        }

        /// <summary>
        /// Fills one inflated page from its notice. Any model that is not a BehaviorItemHolder of
        /// RoadConditionNotification leaves the page unstyled, and a tap on it does nothing.
        /// </summary>
        void FillTopPager(View template, object model)
        {
            var view = template.FindViewById<CardView>(Resource.Id.container);
            var iconResource = template.FindViewById<ImageView>(Resource.Id.icon);
            var title = template.FindViewById<TextView>(Resource.Id.titleTextView);
            var summary = template.FindViewById<TextView>(Resource.Id.summary);

            var holder = model as BehaviorItemHolder<RoadConditionNotification>;
            if (holder != null)
            {
                var color = Mvx.Resolve<IMvxNativeColor>();

                // icon
                var iconName = holder.DataModel.Icon.Substring(4, holder.DataModel.Icon.Length - 4);
                // iconName drops the first four characters of Icon; for example, a 10-character
                // name leaves 6. An Icon shorter than four characters throws. GetIdentifier
                // returns 0 when no drawable has that name.
                var res = Resources.GetIdentifier(iconName, "drawable", this.Context.PackageName);

                Picasso.With(Activity.ApplicationContext).Load(res).Into(iconResource);
                // SrcIn paints the icon white while keeping its transparency.
                iconResource.SetColorFilter(Android.Graphics.Color.White, Android.Graphics.PorterDuff.Mode.SrcIn);

                // title
                title.TextFormatted = TextUtil.FromHtml(holder.DataModel.Title);
                // ColorsForSlider holds the background colour at index 0, the title colour at 1
                // and the summary colour at 2, so it needs at least three entries.
                title.SetTextColor((Android.Graphics.Color)color.ToNative(holder.DataModel.ColorsForSlider[1]));
       
                //summary
                summary.TextFormatted = TextUtil.FromHtml(holder.DataModel.Description);
                summary.SetTextColor((Android.Graphics.Color)color.ToNative(holder.DataModel.ColorsForSlider[2]));

                // background
                view.SetCardBackgroundColor((Android.Graphics.Color)color.ToNative(holder.DataModel.ColorsForSlider[0]));
            }

            _subscriptions.Add(view.WeakSubscribe(nameof(view.Click), delegate 
            {
                // Runs the item's own SelectItemCommand, passing the holder itself as the
                // parameter.
                holder?.SelectItemCommand.Execute(holder);
            }));
            
        }

    }

	public class RoadWorksViewFragment : RoadSpecificFragmentBase<RoadWorksViewModel>
	{
		protected override int LayoutRes { get { return Resource.Layout.RoadWorksView; } }

		/// <summary>
		/// A tap on a segment row opens its details through SelectedItem; the row still expands.
		/// </summary>
		protected override void InitObjects()
		{
			base.InitObjects();

			var segments = _view.FindViewById<ExpandableListView>(Resource.Id.segmentsList);
			segments.GroupClick += (sender, e) =>
			{
				e.Handled = false;
				// If the view model or the command is missing, nothing runs. If the adapter is not
				// an IMvxAdapter, null is passed as the item.
				ViewModel?.SelectedItem?.Execute((segments.ExpandableListAdapter as IMvxAdapter)?.GetRawItem(e.GroupPosition));
			};
		}
	}

	public class FavoritesViewFragment : RoadSpecificFragmentBase<FavoritesViewModel>
	{
		protected override bool ShowBusyIndicator { get { return true; } }

		protected override int LayoutRes { get { return Resource.Layout.FavoritesView; } }
	}
}
