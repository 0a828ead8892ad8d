/*
 * Runs the historical details screen. When loading, it fetches the history statistics through the
 * server wrapper, then shows the first day, the location title and the directions with the first
 * one selected. The previous and next day commands move a day index through the loaded days and
 * wrap at both ends. The current day command jumps back to the first day. The direction command
 * chooses which of the current day's chart lists is shown. Every day handler shows the new day's
 * list at _currentDirection, so the chosen direction is kept while moving between days.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ColoradoRoads.Api;
using ColoradoRoads.Models;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.ViewModels
{
    [Preserve(AllMembers = true)]
    public class HistoricalViewModel : ViewModelBase<int>
    {
        /// <summary>
        /// The commands are created once, before any data exists. The day handlers return early
        /// until _statisticModel has been loaded.
        /// </summary>
        public HistoricalViewModel()
        {
            DirectionChangedCommand =
                new MvxCommand<IdDescriptionListItem>(HandleDirectionChanged);

            PrevDayCommand = new MvxCommand(HandlePrevDayCommand);
            CurrentDayCommand = new MvxCommand(HandleCurrentDayCommand);
            NextDayCommand = new MvxCommand(HandleNextDayCommand);
        }

        public override string Title
        {
            get { return "Historical Details"; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ChartModel> chartModel;
        /// <summary>
        /// The chart points currently bound to the view. List equality is by reference, so
        /// assigning the same list instance raises no change notification.
        /// </summary>
        public List<ChartModel> ChartModel
        {
            get { return chartModel; }
            set
            {
                if (Equals(chartModel, value)) return;
                chartModel = value;
                RaisePropertyChanged(() => ChartModel);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<BehaviorItemHolder<IdDescriptionListItem>> directions;
        /// <summary>
        /// Each direction is wrapped with a Selected flag. ObtainAndPrepareData builds this with
        /// only the first entry selected.
        /// </summary>
        public List<BehaviorItemHolder<IdDescriptionListItem>> Directions
        {
            get { return directions; }
            set
            {
                if (Equals(directions, value)) return;
                directions = value;
                RaisePropertyChanged(() => Directions);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MvxCommand<IdDescriptionListItem> directionChangedCommand;
        public MvxCommand<IdDescriptionListItem> DirectionChangedCommand
        {
            get { return directionChangedCommand; }
            set
            {
                if (Equals(directionChangedCommand, value)) return;
                directionChangedCommand = value;
                RaisePropertyChanged(() => DirectionChangedCommand);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string locationTitle;
        public string LocationTitle
        {
            get { return locationTitle; }
            set
            {
                // Ordinal comparison, so only an exact text change (or a change between null and
                // text) raises a notification.
                if (String.Equals(locationTitle, value, StringComparison.Ordinal)) return;
                locationTitle = value;
                RaisePropertyChanged(() => LocationTitle);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string currentDayTitle;
        public string CurrentDayTitle
        {
            get { return currentDayTitle; }
            set
            {
                if (String.Equals(currentDayTitle, value, StringComparison.Ordinal)) return;
                currentDayTitle = value;
                RaisePropertyChanged(() => CurrentDayTitle);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string directionTitle;
        public string DirectionTitle
        {
            get { return directionTitle; }
            set
            {
                if (String.Equals(directionTitle, value, StringComparison.Ordinal)) return;
                directionTitle = value;
                RaisePropertyChanged(() => DirectionTitle);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MvxCommand prevDayCommand;
        public MvxCommand PrevDayCommand
        {
            get { return prevDayCommand; }
            set
            {
                if (Equals(prevDayCommand, value)) return;
                prevDayCommand = value;
                RaisePropertyChanged(() => PrevDayCommand);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MvxCommand currentDayCommand;
        public MvxCommand CurrentDayCommand
        {
            get { return currentDayCommand; }
            set
            {
                if (Equals(currentDayCommand, value)) return;
                currentDayCommand = value;
                RaisePropertyChanged(() => CurrentDayCommand);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MvxCommand nextDayCommand;
        public MvxCommand NextDayCommand
        {
            get { return nextDayCommand; }
            set
            {
                if (Equals(nextDayCommand, value)) return;
                nextDayCommand = value;
                RaisePropertyChanged(() => NextDayCommand);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Day currentDay;
        /// <summary>
        /// The day whose charts are shown. The day handlers set it from StatisticByDay at
        /// _currentDayIndex.
        /// </summary>
        public Day CurrentDay
        {
            get { return currentDay; }
            set
            {
                if (Equals(currentDay, value)) return;
                currentDay = value;
                RaisePropertyChanged(() => CurrentDay);
            }
        }

        /// <summary>
        /// ServerCommandWrapper is given the service call and InitData. Its result is kept in
        /// _statisticModel and is read later by every day handler.
        /// </summary>
        protected override async void ObtainAndPrepareData()
        {
            _statisticModel =
                await ServerCommandWrapper(_serverApiService.Value.GetHistoricalDetails, InitData);
            // A failed load gives null: every property stays unset and the day commands do nothing.
            if (_statisticModel == null) return;

            // A new instance starts with _currentDayIndex at 0, which matches this first day.
            CurrentDay = _statisticModel.StatisticByDay.FirstOrDefault();

            LocationTitle = _statisticModel.TopLocationNameTitle;

            // If there are no directions, the null-conditional leaves the title null instead of
            // throwing.
            DirectionTitle = _statisticModel.Directions.FirstOrDefault()?.Description;

            // The indexed Select overload marks only position 0. For example, three directions
            // give Selected values of true, false, false.
            Directions = _statisticModel.Directions.Select((dir, index) => new BehaviorItemHolder<IdDescriptionListItem>(dir) {Selected = index == 0})
                .ToList();
            // Shows the first day's list at index 0, which matches the selected first direction
            // and the initial _currentDirection of 0.
            ChartModel = CurrentDay.ChartModelsByDirection[0];
        }

        /// <summary>
        /// Position of CurrentDay within StatisticByDay. The previous and next handlers keep it
        /// between 0 and Count − 1.
        /// </summary>
        private int _currentDayIndex;
        /// <summary>
        /// Id of the last chosen direction, used directly as the index into ChartModelsByDirection.
        /// </summary>
        private int _currentDirection;
        /// <summary>
        /// Loaded statistics. Null until a load succeeds, or after a load returns null.
        /// </summary>
        private HistoryStatisticsModel _statisticModel;


        /// <summary>
        /// dir.Id is used as the list position, so an Id of 2 selects the third list. The chart is
        /// swapped first, so if indexing throws, _currentDirection and the title stay unchanged.
        /// </summary>
        private void HandleDirectionChanged(IdDescriptionListItem dir)
        {
            ChartModel = CurrentDay.ChartModelsByDirection[dir.Id];
            _currentDirection = dir.Id;
            DirectionTitle = dir.Description;
        }

        /// <summary>
        /// Returns to the first day but keeps the chosen direction.
        /// </summary>
        private void HandleCurrentDayCommand()
        {
            if (_statisticModel == null) return;
            _currentDayIndex = 0;
            CurrentDay = _statisticModel.StatisticByDay.FirstOrDefault();
            ChartModel = CurrentDay.ChartModelsByDirection[_currentDirection];
        }

        /// <summary>
        /// With 5 days, index 0 wraps to 4. Otherwise the index is decremented before use, so 3
        /// becomes 2. With a single day, Count − 1 is 0, so the index stays 0.
        /// </summary>
        private void HandlePrevDayCommand()
        {
            if (_statisticModel == null) return;
            if (_currentDayIndex < 1)
            {
                _currentDayIndex = _statisticModel.StatisticByDay.Count - 1;
                CurrentDay = _statisticModel.StatisticByDay[_currentDayIndex];
            }
            else
            {
                CurrentDay = _statisticModel.StatisticByDay[--_currentDayIndex];
            }
            // Shows the new day's chart for the direction already chosen.
            ChartModel = CurrentDay.ChartModelsByDirection[_currentDirection];
        }

        /// <summary>
        /// With 5 days, index 4 wraps to 0. Otherwise the index is incremented before use, so 2
        /// becomes 3. With a single day, the index is already at Count − 1 and is reset to 0.
        /// </summary>
        private void HandleNextDayCommand()
        {
            if (_statisticModel == null) return;
            if (_currentDayIndex == (_statisticModel.StatisticByDay.Count - 1))
            {
                _currentDayIndex = 0;
                CurrentDay = _statisticModel.StatisticByDay[_currentDayIndex];
            }
            else
            {
                CurrentDay = _statisticModel.StatisticByDay[++_currentDayIndex];
            }
            // Keeps the chosen direction when moving to the new day.
            ChartModel = CurrentDay.ChartModelsByDirection[_currentDirection];
        }
    }
}
