/*
 * Keeps the user's favourite location ids as one pipe-joined string under a single settings key,
 * and fetches full location items for them from the REST service. IsFavorite, SetToFavorite and
 * UnsetFromFavorite each read and split that string, edit it on a background task, and then write
 * it back. They catch errors, trace them and report false. TriggerState first checks membership,
 * then calls either the set or the unset method. Each read-modify-write is separate, so calls that
 * overlap can overwrite each other's changes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ColoradoRoads.Api;
using ColoradoRoads.Api.Redesigned;
using System.Collections.Generic;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using MvvmCross.Platform;
using MvvmCross.Plugins.Json;
using LocationDetailsModel = ColoradoRoads.Api.Redesigned.LocationDetailsModel;

namespace ColoradoRoads.Implementations
{
	[Preserve( AllMembers = true )]
	public class FavoriteLocationsRepositoryFacade : IFavoriteLocationsRepositoryFacade
	{
		private const string Key = "FavLocationIds";
		/// <summary>
		/// Ids are stored as text joined by this character. For example, ids 3, 7 and 9 are stored
		/// as "3|7|9".
		/// </summary>
		private const char Divider = '|';

		protected readonly ISettings _settings;
		protected readonly IRestApiService _restService;

		public FavoriteLocationsRepositoryFacade(
			ISettings settings,
			IRestApiService restService)
		{
			_settings = settings;
			_restService = restService;
		}

		#region IFavoriteLocationsRepositoryFacade members

		public virtual async Task<List<LocationShortListItemModel>> GetFavoriteLocations()
		{
			var ids = _settings?.GetValue( Key, string.Empty );
			if ( !string.IsNullOrEmpty( ids ) )
			{
				// The raw pipe-joined string is passed to the REST call unchanged. When nothing is
				// stored, the method returns null instead of an empty list.
				return await _restService.GetLocations( ids );
			}

			return null;
		}

		public virtual async Task<bool> TriggerState(LocationDetailsModel location)
		{
			// The result is whatever the chosen set or unset call returns. For a location that is
			// already a favourite, this is true only if the removal succeeded.
			return await IsFavorite(location)
				? await UnsetFromFavorite(location.Id.ToString())
				: await SetToFavorite(location.Id.ToString());
		}

		public virtual Task<bool> IsFavorite(LocationDetailsModel location)
		{
			var locationId = location.Id.ToString();
			return Task.Run(() =>
			{
				try
				{
					// Membership is an exact string match against the split parts. A missing key
					// gives false.
					return _settings.GetValue<string>(Key)?.Split(Divider).Contains(locationId) ?? false;
				}
				catch (Exception e)
				{
					Mvx.Trace(e.Message);
					return false;
				}
			});
		}

		public virtual Task<bool> SetToFavorite(string locationId)
		{
			return Task.Run(() =>
			{
				try
				{
					var ids = _settings.GetValue<string>(Key)?.Split(Divider) ?? new string[] {};
					var favorites = ids.ToList();
					// Adding an id that is already present changes nothing and still reports true.
					if (favorites.Contains(locationId))
					{
						return true;
					}

					favorites.Add(locationId);
					// For example, "3|7" plus "9" is saved as "3|7|9".
					var formattedString = string.Join(Divider.ToString(), favorites);
					if (!string.IsNullOrEmpty(formattedString))
					{
						_settings.AddOrUpdateValue(Key, formattedString);
					}
					else
					{
						_settings.DeleteValue( Key );
					}
					
				}
				catch (Exception e)
				{
					Mvx.Trace(e.Message);
					return false;
				}

				return true;
			});
		}

		public Task<bool> UnsetFromFavorite(string locationId)
		{
			return Task.Run(() =>
			{
				try
				{
					var ids = _settings.GetValue<string>(Key)?.Split(Divider) ?? new string[] {};
					var favorites = ids.ToList();
					if (!favorites.Contains(locationId))
					{
						// Removing an id that is not stored reports false and writes nothing.
						return false;
					}

					favorites.Remove(locationId);

					var formattedString = string.Join(Divider.ToString(), favorites);
					// Removing the last id leaves an empty string, so the key is deleted instead
					// of being saved empty. For example, "7" minus "7" deletes the key, while
					// "3|7" minus "7" saves "3".
					if (!string.IsNullOrEmpty(formattedString))
					{
						_settings.AddOrUpdateValue(Key, formattedString);
					}
					else
					{
						_settings.DeleteValue(Key);
					}
				}
				catch (Exception e)
				{
					Mvx.Trace(e.Message);
					return false;
				}

				return true;
			});
		}

		#endregion
	}
}
