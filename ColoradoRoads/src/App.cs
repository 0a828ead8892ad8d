/*
 * Sets up the shared MvvmCross application: Initialize fills the IoC container with configuration
 * and utility types, a REST API service and a favorites facade, installs the custom app start, and
 * logs unobserved task exceptions. Static tuples pair a banner size with an ad unit path, and
 * BannersList builds banner models from them. The locator override makes the default view model
 * locator resolvable from the container.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using MvvmCross.Core.ViewModels;

using ColoradoRoads.CustomAppStart;
using ColoradoRoads.Api;
using ColoradoRoads.Implementations;
using System.Threading.Tasks;
using ColoradoRoads.Platform;
using MvvmCross.Platform;
using TeldaTro.Plugins.Utils;
using MvvmCross.Platform.IoC;
using ColoradoRoads.Interfaces;

using ColoradoRoads.New;
using ColoradoRoads.Enums;

namespace ColoradoRoads
{
    public class App
        : MvxApplication
    {
        #region Data

        public static readonly Tuple<BannerType, string> BannerTuple320x50 = new Tuple<BannerType, string>(BannerType.BANNER_320x50, "/AD_NETWORK_CODE/AD_UNIT_320x50_anchor");
        public static readonly Tuple<BannerType, string> BannerTuple320x100 = new Tuple<BannerType, string>(BannerType.LARGE_BANNER_320x100, "/AD_NETWORK_CODE/AD_UNIT_320x100_Anchor");
        public static readonly Tuple<BannerType, string> BannerTuple300x250 = new Tuple<BannerType, string>(BannerType.MEDIUM_RECTANGLE_300x250, "/AD_NETWORK_CODE/AD_UNIT_300x250");

        /// <summary>
        /// Use to turn ON (true) or OFF (false) the local server.
        /// </summary>
        public const bool UseLocalHost = false;
        public const bool UseApiVersioning = true;

        #endregion

        #region Functionality

    public static List<IBannerMarker> BannersList
    {
        get
        {
            // Each read builds a new list, so callers can change it without affecting later reads;
            // both entries point at the same 320x50 tuple.
            var list = new List<IBannerMarker>
            {
                new CommonBannerModel
                {
                    BannerData = BannerTuple320x50
                },

                new CommonBannerModel
                {
                    BannerData = BannerTuple320x50
                }
            };

            return list;
        }
    }

public App()
        {
        }

        public override void Initialize()
        {
            // Shared MVVM Cross Setup code here.

            // Register all types that end in "Config" or "Utility" to the IoC as multi instances
            CreatableTypes().EndingWith("Config").AsInterfaces().RegisterAsMultiInstance();
            // Multi-instance registration means every resolve constructs a new object.
            CreatableTypes().EndingWith("Utility").AsInterfaces().RegisterAsMultiInstance();
            // Lazy singletons are built on first resolve and then shared.
            Mvx.LazyConstructAndRegisterSingleton<IRestApiService, RestApiService>();
            Mvx.LazyConstructAndRegisterSingleton<IFavoriteLocationsRepositoryFacade, FavoriteLocationsRepositoryFacade>();

            RegisterAppStart(new CustomAppStart.CustomAppStart());

            // The handler resolves IInsightsService each time an exception surfaces, so that
            // service must be registered by then.
            TaskScheduler.UnobservedTaskException += (sender, eventArgs) =>
            {
                var log = Mvx.Resolve<IInsightsService>();
                log.LogError(eventArgs.Exception);
                Mvx.Trace("UnobservedTaskException: " + eventArgs.Exception.Message + "\n" + eventArgs.Exception.StackTrace);
            };
        }

        private static EventHandler<UnobservedTaskExceptionEventArgs> ce;

        protected override IMvxViewModelLocator CreateDefaultViewModelLocator()
        {
            var loc = base.CreateDefaultViewModelLocator();
            // Registers the locator only when none exists, so an earlier registration is kept; the
            // base-built locator is returned either way.
            if (!Mvx.CanResolve<IMvxViewModelLocator>())
                Mvx.RegisterSingleton(loc);
            return loc;
        }

        #endregion
    }
}
