/*
 * Builds the menu's entries once, in the constructor. Each entry holds a text-only item and a
 * select command that opens its target screen. Entries for an alerts page pass the page number to
 * the common alerts list, and the travel time entries pass the road name. The two CreateMenuItem
 * overloads bring synchronous and asynchronous openers to one shape.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ColoradoRoads.Enums;
using ColoradoRoads.Models;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.ViewModels
{
    /// <summary>
    /// The app menu: one entry for each screen that no other screen opens.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class MenuViewModel : ViewModelBase
    {
        public MenuViewModel()
        {
            // The menu button of the menu itself closes it.
            ShowMenuCommand = new MvxAsyncCommand(Close);

            // The list order is the display order, and every entry's Id stays zero.
            MenuItems = new List<BehaviorItemHolder<IdDescriptionListItem>>
            {
                CreateMenuItem("I-70 Travel Info", () => ShowViewModel<I70ContainerViewModel>()),
                CreateMenuItem("I-25 Travel Info", () => ShowViewModel<I25ContainerViewModel>()),
                CreateMenuItem("I-70 Travel Time Summary", () => ShowViewModelWithParameters<TravelTimeSummaryViewModel, string>("I-70")),
                CreateMenuItem("I-25 Travel Time Summary", () => ShowViewModelWithParameters<TravelTimeSummaryViewModel, string>("I-25")),
                CreateMenuItem("Trucker Info", () => ShowViewModel<TruckerInfoViewModel>()),
                CreateAlertsMenuItem("Road Restrictions", Pages.RoadConstructions),
                CreateAlertsMenuItem("Incidents", Pages.IncidentList),
                CreateAlertsMenuItem("Ramp Closures", Pages.RampClosureList),
                CreateAlertsMenuItem("Major Events", Pages.MajorEvents),
                CreateAlertsMenuItem("Brinodex News", Pages.CDOTnews),
                CreateAlertsMenuItem("Cameras", Pages.CameraList),
                CreateAlertsMenuItem("Twitter Feed", Pages.TwitterFeedList)
            };
        }

        #region Properties

        public override string Title => "Menu";

        public List<BehaviorItemHolder<IdDescriptionListItem>> MenuItems { get; }

        #endregion

        #region Utility

        private BehaviorItemHolder<IdDescriptionListItem> CreateMenuItem(string title, Action open)
        {
            // Wraps a synchronous opener in a function that returns a completed task, so it fits
            // the async overload.
            return CreateMenuItem(title, () =>
            {
                open();
                return Task.CompletedTask;
            });
        }

        private BehaviorItemHolder<IdDescriptionListItem> CreateAlertsMenuItem(string title, Pages page)
        {
            // The page goes as its integer value, which the base navigation serializes to JSON.
            // For example, Pages.CameraList is sent as 5.
            return CreateMenuItem(title, () => ShowViewModelWithParameters<AlertsListCommonViewModel, int>((int)page));
        }

        private BehaviorItemHolder<IdDescriptionListItem> CreateMenuItem(string title, Func<Task> open)
        {
            // SelectItemCommand is set through the initializer, not the two-argument holder
            // constructor, so the command runs the opener without being handed the item.
            return new BehaviorItemHolder<IdDescriptionListItem>(new IdDescriptionListItem { Description = title })
            {
                SelectItemCommand = new MvxAsyncCommand(open)
            };
        }

        #endregion
    }
}
