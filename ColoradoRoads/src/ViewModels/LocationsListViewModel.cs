/*
 * Loads the list of locations from the server API and exposes them as selectable items; choosing
 * one navigates to the redesigned location details view model, passing the location's Id.
 */
using ColoradoRoads.Api;
using ColoradoRoads.Interfaces;
using ColoradoRoads.Models;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Converters;
using MvvmCross.Plugins.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Plugins.Messenger;

namespace ColoradoRoads.ViewModels
{
    [Preserve(AllMembers = true)]
    public class LocationsListViewModel : ViewModelBase
    {
        public override string Title => "List of Locations";

        List<BehaviorItemHolder<IBannerMarker>> _locationsList;
		public List<BehaviorItemHolder<IBannerMarker>> LocationsList {
            get { return _locationsList; }
            set {
                // List does not override Equals, so this compares references: assigning a
                // different list always raises the change notification, while reassigning the same
                // list does not.
                if (Equals(_locationsList, value))
                    return;
                _locationsList = value;
                RaisePropertyChanged(() => LocationsList);
            }
        }

        protected override async Task ObtainAndPrepareDataAsync()
        {
             var locations = await _serverApiService.Value.GetLocations();
            // Each location gets a select command that opens its details by Id.
            LocationsList = locations.Select(item => new BehaviorItemHolder<IBannerMarker>(item)
            {
                SelectItemCommand = new MvxAsyncCommand(() => HandleLocationSelectItemCommand(item))
            }).ToList();
        }

        /// <summary>
        /// Only the integer Id is passed as the navigation parameter.
        /// </summary>
        private Task HandleLocationSelectItemCommand(LocationShortListItemModel item)
            => ShowViewModelWithParameters<LocationDetailsViewModelRedesigned, int>(item.Id);

    }
}
