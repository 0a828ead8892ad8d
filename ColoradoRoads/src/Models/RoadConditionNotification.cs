/*
 * Models a road-condition notice and derives its map icon and two three-color palettes from its
 * Type and Impact. A shared static table pairs predicates over a notice with an icon name and two
 * hex color arrays. The first call to any of the three getters asks that table for the notice's
 * entry and caches the result in the instance, so later getters reuse it. The Normalize extension
 * then copies the getter results into the Icon and color-list properties for display.
 */
using System;
using System.Collections.Generic;
using ColoradoRoads.Interfaces;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.UI;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.Models {
	using IconAndColors = System.Tuple<string, string[], string[]>;

	/// <summary>
	/// Implementing IBannerMarker lets the generic Normalize and PrepareData helpers accept it, and
	/// Normalize casts back to this class.
	/// </summary>
	[Preserve(AllMembers = true)]
	public class RoadConditionNotification:IBannerMarker
    {
        /// <summary>
        /// Filled by whichever getter runs first and never reset, so changing Type or Impact
        /// afterwards does not change the icon or colors already returned.
        /// </summary>
        private IconAndColors currentColors;

        public int Id { get; set; }
        public virtual string Title { get; set; }
		public virtual string Description { get; set; }

		/// <summary>
		/// Matched against the table with exact, case-sensitive string equality, so values such as
		/// "twitter" and "cdotnew" match only in lower case.
		/// </summary>
		public virtual string Type { get; set; }
		/// <summary>
		/// Checked only by the Adhoc Alert, Incident, Road Work and Seasonal Closure entries of the
		/// table; entries for other types ignore it.
		/// </summary>
		public virtual Impact Impact { get; set; }

		/// <summary>
		/// Set on trucker notices whose chain law has been released; unset on other notices.
		/// </summary>
		public bool? ReleasedChain { get; set; }

		/// <summary>
		/// Icon and both color lists start unset and are populated only when Normalize stores the
		/// getter results, with the hex strings converted to MvxColor.
		/// </summary>
		public string Icon {get;set;}
		public List<MvxColor> ColorsForSlider { get; set; }
		public List<MvxColor> ColorsForList { get; set; }
        
		/// <summary>
		/// Falls back to res:ic_map_colorado_roads when the cached entry's icon is null.
		/// </summary>
		public string GetIcon() => (currentColors ?? (currentColors = ConditionManager.GetColors(this))).Item1 ?? "res:ic_map_colorado_roads";
		/// <summary>
		/// Shares the cached tuple with GetIcon and GetListColors, so only the first of the three
		/// performs the lookup.
		/// </summary>
		public string[] GetSliderColors() => (currentColors ?? (currentColors = ConditionManager.GetColors(this))).Item2;
		public string[] GetListColors() => (currentColors ?? (currentColors = ConditionManager.GetColors(this))).Item3;

        /// <summary>
        /// Static, so one table serves every notice. Each entry pairs a predicate on the notice
        /// with an icon and two palettes. For Adhoc Alert, Incident, Road Work and Seasonal
        /// Closure, the Type-plus-Impact entries come before a Type-only entry for the same Type. A
        /// Seasonal Closure with Severe impact matches only that Type-only entry, which carries
        /// res:ic_travelalert and a slider palette starting with #6B0604. Minimal and Moderate ones
        /// also match an entry that carries res:ic_seasonal_closure_minimal.
        /// </summary>
        public static New.RoadConditionsManager ConditionManager = new New.RoadConditionsManager
        {
            new New.RoadCondition(model => (model.Type == "Adhoc Alert" && model.Impact == Impact.Minimal),
                    new Tuple<string, string[], string[]>("res:ic_adhoc_alert_minimal", new []{"#303846", "#FFFFFF", "#CCCCCC"}, new []{"#FFFFFF", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "Adhoc Alert" && model.Impact == Impact.Moderate),
                    new Tuple<string, string[], string[]>("res:ic_adhoc_alert_minimal", new [] { "#303846", "#FFFFFF", "#CCCCCC" }, new []{"#FFFFFF", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "Adhoc Alert" && model.Impact == Impact.Severe), 
                    new Tuple<string, string[], string[]>("res:ic_adhoc_alert_severe", new [] { "#303846", "#FFFFFF", "#CCCCCC" }, new []{"#FFFFFF", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "Adhoc Alert"), 
                    new Tuple<string, string[], string[]>("res:ic_adhoc_alert_severe", new [] { "#303846", "#FFFFFF", "#CCCCCC" }, new []{"#FFFFFF", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "Incident" && model.Impact == Impact.Minimal), 
                    new Tuple<string, string[], string[]>("res:ic_roadwork", new [] { "#afafaf", "#595A60", "#595A60" }, new []{"#eae9e9", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "Incident" && model.Impact == Impact.Moderate), 
                    new Tuple<string, string[], string[]>("res:ic_roadwork", new [] { "#afafaf", "#595A60", "#595A60" }, new []{"#eae9e9", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "Incident" && model.Impact == Impact.Severe), 
                    new Tuple<string, string[], string[]>("res:ic_roadwork", new [] { "#afafaf", "#595A60", "#595A60" }, new []{"#eae9e9", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "Incident"), 
                    new Tuple<string, string[], string[]>("res:ic_roadwork", new [] { "#afafaf", "#595A60", "#595A60" }, new []{"#eae9e9", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "Road Work" && model.Impact == Impact.Minimal), 
                    new Tuple<string, string[], string[]>("res:ic_road_work_minimal", new [] { "#303846", "#FFFFFF", "#CCCCCC" }, new []{"#FFFFFF", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "Road Work" && model.Impact == Impact.Moderate), 
                    new Tuple<string, string[], string[]>("res:ic_road_work_minimal", new [] { "#303846", "#FFFFFF", "#CCCCCC" }, new []{"#FFFFFF", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "Road Work" && model.Impact == Impact.Severe), 
                    new Tuple<string, string[], string[]>("res:ic_road_work_minimal", new [] { "#303846", "#FFFFFF", "#CCCCCC" }, new []{"#FFFFFF", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "Road Work"), 
                    new Tuple<string, string[], string[]>("res:ic_road_work_minimal", new [] { "#303846", "#FFFFFF", "#CCCCCC" }, new []{"#FFFFFF", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "Seasonal Closure" && model.Impact == Impact.Minimal), 
                    new Tuple<string, string[], string[]>("res:ic_seasonal_closure_minimal", new [] { "#303846", "#FFFFFF", "#CCCCCC" }, new []{"#FFFFFF", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "Seasonal Closure" && model.Impact == Impact.Moderate), 
                    new Tuple<string, string[], string[]>("res:ic_seasonal_closure_minimal", new [] { "#303846", "#FFFFFF", "#CCCCCC" }, new []{"#FFFFFF", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "Seasonal Closure"), 
                    new Tuple<string, string[], string[]>("res:ic_travelalert", new [] { "#6B0604", "#FFFFFF", "#CCCCCC" }, new []{"#F1D9DA", "#654A4D", "#85858E"}) ),
            new New.RoadCondition(model => (model.Type == "Response"), 
                    new Tuple<string, string[], string[]>("res:ic_response_minimal", new [] { "#afafaf", "#595A60", "#595A60" }, new []{"#eae9e9", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "PSA"), 
                    new Tuple<string, string[], string[]>("res:ic_psa_minimal", new [] { "#303846", "#FFFFFF", "#CCCCCC" }, new []{"#FFFFFF", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "twitter"), 
                    new Tuple<string, string[], string[]>("res:ic_twitter", new [] { "#303846", "#FFFFFF", "#CCCCCC" }, new []{"#FFFFFF", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "cdotnew"), 
                    new Tuple<string, string[], string[]>("res:ic_brinodex_news", new [] { "#303846", "#FFFFFF", "#CCCCCC" }, new []{"#FFFFFF", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "Road Work"), 
                    new Tuple<string, string[], string[]>("res:ic_roadconstruction", new [] { "#303846", "#FFFFFF", "#CCCCCC" }, new []{"#FFFFFF", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "Managed Lane"), 
                    new Tuple<string, string[], string[]>("res:ic_roadconstruction", new [] { "#303846", "#FFFFFF", "#CCCCCC" }, new []{"#FFFFFF", "#595A60", "#555555"}) ),
            new New.RoadCondition(model => (model.Type == "Closure"), 
                    new Tuple<string, string[], string[]>("res:ic_closed", new [] { "#6B0604", "#FFFFFF", "#CCCCCC" }, new []{"#F1D9DA", "#654A4D", "#85858E"}) ),
            new New.RoadCondition(model => (model.Type == "Restriction"), 
                    new Tuple<string, string[], string[]>("res:ic_closed", new [] { "#6B0604", "#FFFFFF", "#CCCCCC" }, new []{"#F1D9DA", "#654A4D", "#85858E"}) ),
            new New.RoadCondition(model => (model.Type == "Planned Event"), 
                    new Tuple<string, string[], string[]>("res:ic_roadconstruction", new [] { "#303846", "#FFFFFF", "#CCCCCC" }, new []{"#FFFFFF", "#595A60", "#555555"}) )
        };
    }
}
