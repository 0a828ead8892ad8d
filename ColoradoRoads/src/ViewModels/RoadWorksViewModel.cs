/*
 * Road works tab that fetches directions from the server and decorates each exit sticker in their
 * segments with a speed colour bar, a labelled number and a full camera image URL. It then wraps
 * each segment in a holder for list binding. Selecting a row opens the details view model with the
 * underlying segment. A shared static set of colour levels turns a speed into a text colour and a
 * background resource.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using MvvmCross.Plugins.Json;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;

using TeldaTro.Plugins.Utils;
using ColoradoRoads.Utils;
using ColoradoRoads.Models;
using ColoradoRoads.ViewModels.I70;
using ColoradoRoads.Messages;
using System.Threading.Tasks;

namespace ColoradoRoads.ViewModels
{
    [Preserve (AllMembers = true)]
    public class RoadWorksViewModel : TabbedViewModelBase {
		public RoadWorksViewModel ()
		{
			// The command passes the wrapped Segment, not its holder, to the details screen.
			SelectedItem = new MvxCommand<BehaviorItemHolder<Segment>> (item => 
				{
				ShowViewModelWithParameters<RoadWorkDetailsViewModel,Segment>(item.DataModel);
				});
		}

		#region Overrides

		public override string DroidBannerId {
			get { return "YOUR_ADMOB_BANNER_UNIT_ID" ; }
		}

		public override Tuple<ColoradoRoads.Enums.BannerType,string> BannerTuple => App.BannerTuple320x50;

		#endregion

		protected override async Task ObtainAndPrepareDataAsync ()
		{
			// ServerCommandWrapper runs the road works request with InitData; a null result leaves
			// the collection unchanged.
			List<Direction> directions = await ServerCommandWrapper( _serverApiService.Value.GetRoadWorks, InitData).ConfigureAwait(false);

			if ( directions != null) {
				foreach(Direction direction in directions){
					// Each direction adds one list to the shared collection, with one holder per
					// segment.
					DirectionSegmentItemsHolderCollection.Add ( direction.Segments.Select( segment => {
						EnumerableEx.ForEach ( segment.Items, sticker => {
							// Only exit stickers are decorated; other sticker types are wrapped as
							// they are.
							I70.ExitSticker exitSticker = sticker as I70.ExitSticker;
							if ( exitSticker != null) {
								int speed = exitSticker.Speed;

								ColorLevel model = ColorMgr.GetColorLevelModel(speed);

								// Prefixes the label, so a number of 12 becomes "Exit 12".
								exitSticker.Number = string.Format("Exit {0}", exitSticker.Number);
								exitSticker.SpeedBar = new SpeedBarModel() { Speed = speed, TextColor = model.HexTextColor, BackgroundResource = model.HexBgColor };

								// Prepends a fixed site base to the camera path received from the
								// server.
								exitSticker.CameraImageUrl = string.Format("{0}{1}", "http://www.cotrip.org/", exitSticker.CameraImageUrl);
								Mvx.Trace ( "{0} > CameraImageUrl > {1}", exitSticker.Name, exitSticker.CameraImageUrl);
							}
						});

						return new BehaviorItemHolder<Segment> (segment);
					}).ToList());
				}

			}
		}

		/// <summary>
		/// The bands cover each non-negative speed once: 0, 1–24, 25–40, 41–60 and 61 upward; a
		/// speed of 30 falls in the third band, with the bg_speed_bar_2 resource and text colour
		/// 000000.
		/// </summary>
		public static SpeedLevelColorManager ColorMgr = new SpeedLevelColorManager() {
			new ColorLevel ( speed=>speed == 0, "bg_speed_bar_0", "FFFFFFFF"),
			new ColorLevel ( speed=>speed > 0 && speed < 25, "bg_speed_bar_1", "FFFFFF"),
			new ColorLevel ( speed=>speed >= 25 && speed < 41, "bg_speed_bar_2", "000000"),
			new ColorLevel ( speed=>speed >= 41 && speed < 61, "bg_speed_bar_3", "222222"),
			new ColorLevel ( speed=> speed >= 61, "bg_speed_bar_4", "111111") 
		};
    }
}
