/*
 * Declares the asynchronous contract for favorite locations: fetch the list, set or unset one by
 * string id, and check or trigger state for a Redesigned.LocationDetailsModel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ColoradoRoads.Api.Redesigned;

namespace ColoradoRoads.Api
{
    public interface IFavoriteLocationsRepositoryFacade
    {
        Task<List<LocationShortListItemModel>> GetFavoriteLocations();
        Task<bool> SetToFavorite(string locationId);
        Task<bool> UnsetFromFavorite(string locationId);
        Task<bool> IsFavorite(Redesigned.LocationDetailsModel location);
        Task<bool> TriggerState(Redesigned.LocationDetailsModel location);
    }
}
