/*
 * Reports exceptions to Xamarin Insights at error severity. Building the service initializes
 * Insights with its key unless it is already initialized, so several instances do not initialize
 * it twice.
 */
using ColoradoRoads.Platform;
using System;

namespace ColoradoRoads.Droid.ServicesImpl
{
    public class InsightsService : IInsightsService
    {
        private string InsightsAPIKey = "YOUR_INSIGHTS_API_KEY";

        public InsightsService()
        {
            Initialize();
        }

        private void Initialize()
        {
            if (!Xamarin.Insights.IsInitialized)
            {
                Xamarin.Insights.Initialize(InsightsAPIKey, true);
            }
        }

        public void LogError(Exception e)
        {
            Xamarin.Insights.Report(e, Xamarin.Insights.Severity.Error);
        }
    }
}
