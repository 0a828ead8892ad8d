using ColoradoRoads.Droid.Base;
using ColoradoRoads.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace ColoradoRoads.Droid.I70
{
	/// <summary>
	/// Road work tab; its layout comes from RoadWorksView.
	/// </summary>
	public class RoadWorksViewFragment : RoadSpecificFragmentBase<RoadWorksViewModel>
	{
		protected override int LayoutRes { get { return Resource.Layout.RoadWorksView; } }
	}

	public class FavoritesViewFragment : RoadSpecificFragmentBase<FavoritesViewModel>
	{
		/// <summary>
		/// The favourites tab turns on the busy indicator, so its loading state shows the overlay.
		/// </summary>
		protected override bool ShowBusyIndicator { get { return true; } }

		protected override int LayoutRes { get { return Resource.Layout.FavoritesView; } }
	}
}
