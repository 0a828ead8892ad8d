/*
 * Describes the history statistics data: a location title, the direction list, a date, and per-day
 * entries that each hold one list of chart points per direction.
 */
using System;
using System.Collections.Generic;
using ColoradoRoads.Models;

namespace ColoradoRoads.Api
{
    public class HistoryStatisticsModel
    {
        public string TopLocationNameTitle { get; set; }

        public IdDescriptionListItem[] Directions { get; set; }

        public DateTime Date { get; set; }

        public List<Day> StatisticByDay { get; set; }
    }

    public class Day
    {
        public string Name { get; set; }

        /// <summary>
        /// The outer list is indexed by direction. HistoricalViewModel reads it with index 0 and
        /// with direction Ids.
        /// </summary>
        public List<List<ChartModel>> ChartModelsByDirection { get; set; }

        public string BottomDirectionTitle { get; set; }
    }
}
