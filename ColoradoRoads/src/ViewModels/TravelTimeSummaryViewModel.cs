/*
 * Travel time summary tab that fetches the summary from the server and splits it across two tabs.
 * The first direction supplies the forward label and list, and the second supplies the backward
 * ones. Each segment is wrapped in a holder for binding.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ColoradoRoads.Models;
using MvvmCross.Plugins.Json;
using MvvmCross.Core.ViewModels;

using ColoradoRoads.Enums;


namespace ColoradoRoads.ViewModels {
	[Preserve(AllMembers=true)]
	public class TravelTimeSummaryViewModel : TabbedViewModelBase {

		public TravelTimeSummaryViewModel () { }

		#region Overrides

		public override string Title {
			get { return "Travel Time Summary"; }
		}

		public override Tuple<ColoradoRoads.Enums.BannerType,string> BannerTuple => App.BannerTuple320x50;

		protected override async Task ObtainAndPrepareDataAsync ()
		{
			TravelTimeSummaryModel model = await  ServerCommandWrapper (_serverApiService.Value.GetTravelTimeSummary, InitData);

			// A null model leaves the labels and lists as they were; otherwise Directions must
			// hold at least two entries.
			if ( model != null) {
				this.FirstTabLabel = model.Directions[0].Title;
				// The cast to object turns the result into a List<object> of holders.
				this.ForwardRoadSegmentDataHolderList =  model.Directions[0].Segments.Select( segment => new BehaviorItemHolder<object>(segment)).Cast<object>().ToList();

				this.SecondTabLabel = model.Directions[1].Title;
				this.BackwardRoadSegmentDataHolderList = model.Directions[1].Segments.Select(segment =>  new BehaviorItemHolder<object>(segment)).Cast<object>().ToList();
			}
		}
		#endregion

	}
}
