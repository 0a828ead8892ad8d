/*
 * Base activity for a road screen with three swipeable tabs, INFO, ROAD WORK and FAVORITES, each a
 * fragment with its own view model. InitObjects builds the tab list, gives it to a caching
 * fragment pager adapter on the pager, and then links the tab strip to that pager. InitObjects is
 * sealed, so subclasses cannot change the set of tabs.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Views;
using ColoradoRoads.Droid.I70;
using ColoradoRoads.Droid.Interfaces;
using ColoradoRoads.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;


namespace ColoradoRoads.Droid.Base
{
	public abstract class CurrentTravelInfoBaseView<TViewModel> : BaseActivity<TViewModel>,IFragmentCreated where TViewModel: CurrentTravelInfoBaseViewModel
	{
		ViewPager _viewPager;
        MvxCachingFragmentStatePagerAdapter _adapter;

		protected override int LayoutId()
		{
			return Resource.Layout.Design_Roads_View;
		}

		protected override int MenuId()
		{
			return Resource.Menu.menu_roads;
		}

		protected override bool HasToShowHamburger
		{
			get
			{
				return true;
			}
		}

		protected sealed override void InitObjects()
		{
			// ViewModel.RoadName is read only once, here, so the tabs keep the name the container
			// had at this point even if it changes later.
			var fragmentInfos = new List<MvxCachingFragmentStatePagerAdapter.FragmentInfo>();
			// Each entry pairs a tab title with its fragment type and view model type.
			// Each tab's view model is initialised with the container's road name.
			fragmentInfos.Add(new MvxCachingFragmentStatePagerAdapter.FragmentInfo("INFO", typeof(InfoViewFragment), typeof(InfoViewModel), new InitParameter<string>(ViewModel.RoadName)));
			fragmentInfos.Add(new MvxCachingFragmentStatePagerAdapter.FragmentInfo("ROAD WORK", typeof(RoadWorksViewFragment), typeof(RoadWorksViewModel), new InitParameter<string>(ViewModel.RoadName)));
			fragmentInfos.Add(new MvxCachingFragmentStatePagerAdapter.FragmentInfo("FAVORITES", typeof(FavoritesViewFragment), typeof(FavoritesViewModel), new InitParameter<string>(ViewModel.RoadName)));

			_viewPager = FindViewById<ViewPager>(Resource.Id.pager);
            _adapter = new MvxCachingFragmentStatePagerAdapter(this, SupportFragmentManager, fragmentInfos);
            _viewPager.Adapter = _adapter;

			var tabLayout = FindViewById<TabLayout>(Resource.Id.slidingTabs);
			// The adapter is attached before this call so that the tab layout can read the three
			// titles from it.
			tabLayout.SetupWithViewPager(_viewPager);
		}
	}
}
