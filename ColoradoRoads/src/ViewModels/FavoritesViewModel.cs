/*
 * View model for the favourites screen. It loads the favourite locations through the facade and
 * wraps each one in a holder that has its own remove and select commands. Every removal unsets the
 * id and then reloads the whole list from the facade, so the list on screen always reflects the
 * saved favourites. An index-based RemoveCommand is also offered, which removes the item at a
 * given position in the current list.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ColoradoRoads.Api;
using ColoradoRoads.Enums;
using ColoradoRoads.Models;
using ColoradoRoads.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Json;
using MvvmCross.Platform;

namespace ColoradoRoads.ViewModels
{
	[Preserve( AllMembers = true )]
	public class FavoritesViewModel :
		RoadSpecificViewModelBase,
		IRemoveElement
	{
		#region Fields and properties

		private readonly IFavoriteLocationsRepositoryFacade _favoriteLocationsFacade;

		[DebuggerBrowsable( DebuggerBrowsableState.Never )]
		private List<BehaviorItemHolder<LocationShortListItemModel>> _favoriteLocationsList;

		[DebuggerBrowsable( DebuggerBrowsableState.Never )]
		private ICommand _removeCommand;

		protected override bool ShoulUpdateOnFocus => true;

		public override string DroidBannerId => "YOUR_ADMOB_BANNER_UNIT_ID";

		public override System.Tuple<BannerType, string> BannerTuple => App.BannerTuple320x50;

		public List<BehaviorItemHolder<LocationShortListItemModel>> FavoriteLocationsList
		{
			get { return _favoriteLocationsList; }
			set
			{
				// The check is by reference, so assigning a newly built list after each reload
				// always raises the change notification.
				if ( Equals( _favoriteLocationsList, value ) )
				{
					return;
				}

				_favoriteLocationsList = value;
				RaisePropertyChanged( nameof( FavoriteLocationsList ) );
			}
		}

		public ICommand RemoveCommand
		{
			get { return _removeCommand; }
			private set
			{
				if ( Equals( _removeCommand, value ) )
				{
					return;
				}

				_removeCommand = value;
				RaisePropertyChanged( nameof( RemoveCommand ) );
			}
		}

		#endregion

		#region Initiation

		public FavoritesViewModel(
			IFavoriteLocationsRepositoryFacade favoriteLocationsFacade )
		{
			_favoriteLocationsFacade = favoriteLocationsFacade;

			FavoriteLocationsList = new List<BehaviorItemHolder<LocationShortListItemModel>>();
			RemoveCommand = new MvxAsyncCommand<int>( async i =>
			{
				// The command parameter is a position in the current list. An index outside the
				// list throws.
				await HandleRemoveCommand( FavoriteLocationsList[i].DataModel );
			} );
		}

		protected override async Task ObtainAndPrepareDataAsync()
		{
			var items = await _favoriteLocationsFacade.GetFavoriteLocations();
			// The facade returns null when no favourites are saved. An empty list is used instead,
			// so the screen shows nothing rather than failing.
			if ( items == null )
			{
				items = new List<LocationShortListItemModel>();
			}

			// Each item gets a new holder on every load, so the item commands always capture the
			// current model.
			FavoriteLocationsList = items.Select( GetFavoriteLocationModelHolder ).ToList();
		}

		#endregion

		#region Command handlers

		private async Task HandleRemoveCommand( LocationShortListItemModel item )
		{
			Mvx.Trace( $@"LocationShortListItemModel item {item.Name}" );
			// The result of the unset call is ignored. The reload that follows shows whatever
			// state is actually saved.
			await _favoriteLocationsFacade.UnsetFromFavorite( item.Id.ToString() );
			await ObtainAndPrepareDataAsync();
		}

		private Task HandleSelectCommand( LocationShortListItemModel item )
		{
			// Opens the redesigned details screen, passing the location's integer Id as its
			// parameter.
			return this.ShowViewModelWithParameters<LocationDetailsViewModelRedesigned, int>( item.Id );
		}

		#endregion

		#region Utility

		private BehaviorItemHolder<LocationShortListItemModel> GetFavoriteLocationModelHolder( LocationShortListItemModel item )
		{
			// Both commands close over this specific item, so they keep acting on it even if its
			// position in the list changes.
			return new BehaviorItemHolder<LocationShortListItemModel>( item )
			{
				RemoveCommand = new MvxAsyncCommand( () => HandleRemoveCommand( item ) ),
				SelectItemCommand = new MvxAsyncCommand( () => HandleSelectCommand( item ) ),
			};
		}

		#endregion
	}
}
