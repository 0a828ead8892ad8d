/*
 * Loads forecast details for the numeric id passed as init data and spreads them over bindable
 * properties: a title, today's description and four per-day items in list order. Loading goes
 * through ServerCommandWrapper and GetForecastDetails, and each setter raises a change
 * notification only when the value differs.
 */
using System;
using System.Threading.Tasks;
using ColoradoRoads.Api;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.ViewModels
{
	[Preserve(AllMembers = true)]
	public class ForecastDetailsViewModel : ViewModelBase<int>
	{
		private string _forecastTitle;
		public string ForecastTitle
		{
			set
			{
				if (String.Equals(_forecastTitle, value, StringComparison.Ordinal))
					return;
				_forecastTitle = value;
				RaisePropertyChanged(() => ForecastTitle);
			}
			get { return _forecastTitle; }
		}

		private string _forecastDescription;

		public string ForecastDescription
		{
			set
			{
				if (String.Equals(_forecastDescription, value, StringComparison.Ordinal))
					return;
				_forecastDescription = value;
				RaisePropertyChanged(() => ForecastDescription);
			}
			get { return _forecastDescription; }
		}

		private ForecastItem _todayForecast;

		public ForecastItem TodayForecast
		{
			set
			{
				// ForecastItem shows no Equals override, so this compares references, and a new
				// item with the same content still notifies.
				if (Equals(_todayForecast, value))
					return;
				_todayForecast = value;
				RaisePropertyChanged(() => TodayForecast);
			}
			get { return _todayForecast; }
		}

		private ForecastItem _tomorrowForecast;

		public ForecastItem TomorrowForecast
		{
			set
			{
				if (Equals(_tomorrowForecast, value))
					return;
				_tomorrowForecast = value;
				RaisePropertyChanged(() => TomorrowForecast);
			}
			get { return _tomorrowForecast; }
		}

		private ForecastItem _afterTomorrowForecast;

		public ForecastItem AfterTomorrowForecast
		{
			set
			{
				if (Equals(_afterTomorrowForecast, value))
					return;
				_afterTomorrowForecast = value;
				RaisePropertyChanged(() => AfterTomorrowForecast);
			}
			get { return _afterTomorrowForecast; }
		}

		private ForecastItem _afterAfterTomorrowForecast;

		public ForecastItem AfterAfterTomorrowForecast
		{
			set
			{
				if (Equals(_afterAfterTomorrowForecast, value))
					return;
				_afterAfterTomorrowForecast = value;
				RaisePropertyChanged(() => AfterAfterTomorrowForecast);
			}
			get { return _afterAfterTomorrowForecast; }
		}

		public override string Title
		{
			// The screen title is fixed and ignores the loaded forecast title.
			get { return "Forecast Details"; }
		}

		protected override async Task ObtainAndPrepareDataAsync()
		{
			// Only ids of zero or more are loaded; -1 or lower leaves every property unset.
			if (InitData > -1)
			{
				var forecastDetailsModel = await ServerCommandWrapper(_serverApiService.Value.GetForecastDetails, InitData);

				// A null result leaves all properties as they were.
				if (forecastDetailsModel != null)
				{
					ForecastTitle = forecastDetailsModel.Title;
					ForecastDescription = forecastDetailsModel.WeatherToday;
					// The ?[] yields null for all four only when the list is null; a non-null list
					// must hold at least four items, index 0 being today.
					TodayForecast = forecastDetailsModel.WeatherItems?[0];
					TomorrowForecast = forecastDetailsModel.WeatherItems?[1];
					AfterTomorrowForecast = forecastDetailsModel.WeatherItems?[2];
					AfterAfterTomorrowForecast = forecastDetailsModel.WeatherItems?[3];
				}
			}
		}
	}
}
