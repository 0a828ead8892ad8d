/*
 * Stands in for the favorites repository when data comes from a dump. Its favorite check and its
 * toggle always report false and never call the base class. The favorites list is fetched from the
 * REST service for a fixed set of locations rather than from saved bookmarks.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using ColoradoRoads.Api;
using ColoradoRoads.Api.Redesigned;
using ColoradoRoads.Models;
using MvvmCross.Plugins.Json;
using LocationDetailsModel = ColoradoRoads.Api.Redesigned.LocationDetailsModel;

namespace ColoradoRoads.Dummy
{
    [Preserve(AllMembers = true)]
    public class DummyFavoriteLocationsRepositoryFacade : Implementations.FavoriteLocationsRepositoryFacade
    {
        public DummyFavoriteLocationsRepositoryFacade(ISettings settings, IRestApiService restService)
            : base(settings, restService)
        {
        }

        public override Task<bool> IsFavorite(LocationDetailsModel location)
        {
            // нельзя добавить в закладки если всё загружено из дампа
            return Task.FromResult(false);
        }

        public override Task<bool> TriggerState(LocationDetailsModel location)
        {
            // нельзя добавить в закладки если всё загружено из дампа
            return Task.FromResult(false);
        }

        public override Task<List<LocationShortListItemModel>> GetFavoriteLocations()
        {
            // The fixed pipe-separated argument replaces any user-saved selection, so the same
            // request is sent on every call.
            return _restService.GetLocations("0|2|5|7|9|14");
        }
    }
}
