using Android.App;
using ColoradoRoads.Models;
using ColoradoRoads.ViewModels;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.ViewModels;

namespace ColoradoRoads.Droid.Views
{
    /// <summary>
    /// Portrait only; one day's statistics per direction, with day and direction pickers.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class HistoricalView : BaseActivity<HistoricalViewModel>
    {
        protected override int LayoutId() { return Resource.Layout.view_historical; }

        /// <summary>
        /// The directions list holds wrapped directions while DirectionChangedCommand takes the
        /// direction itself, so a tap unwraps it first.
        /// </summary>
        protected override void InitBindings()
        {
            base.InitBindings();

            var directions = FindViewById<MvxListView>(Resource.Id.directionsList);
            directions.ItemClick = new MvxCommand<BehaviorItemHolder<IdDescriptionListItem>>(holder => ViewModel.DirectionChangedCommand.Execute(holder.DataModel));
        }
    }
}
