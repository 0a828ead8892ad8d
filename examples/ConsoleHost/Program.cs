// A console stand-in for the Android host: it does the host's part and no more. It starts the
// road-information stand-in, registers the platform services the core resolves, points the app at
// the stand-in through the settings value RestApiService reads, and starts the app.
using System;
using System.IO;
using Cheesebaron.MvxPlugins.Settings;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using ColoradoRoads;
using ColoradoRoads.Messages;
using ColoradoRoads.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.IoC;
using MvvmCross.Plugins.Messenger;
using RoadInfoServer;

namespace ConsoleHost
{
    public static class Program
    {
        /// <summary>
        /// The optional argument is the settings file; favourites are kept there between runs.
        /// </summary>
        public static int Main(string[] args)
        {
            using (var server = new RoadServer())
            {
                var settings = new FileSettings(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "settings.json"));
                settings.AddOrUpdateValue(RestApiService.BaseAddressKey, server.Start().ToString());

                var platform = new ConsolePlatform();
                var presenter = new ConsolePresenter();
                var messenger = new MvxMessengerHub();
                Wire(settings, platform, platform, presenter, messenger);
                Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(platform);
                messenger.Subscribe<ShowImageModallyMessage>(message => Console.WriteLine($"[image] {message.Sender}"));
                messenger.Subscribe<ShowVideoModallyMessage>(message => Console.WriteLine($"[video] {message.Sender}"));
                Mvx.Resolve<IMvxAppStart>().Start();

                string line;
                while ((line = Console.ReadLine()) != null && presenter.Handle(line))
                {
                }
            }

            return 0;
        }

        /// <summary>
        /// Registers the services the host gives the core, then creates and initializes the app.
        /// </summary>
        public static void Wire(ISettings settings, IPlatform platform, IInsightsService insights, IMvxViewPresenter presenter, IMvxMessenger messenger)
        {
            MvxSimpleIoCContainer.Initialize();
            Mvx.RegisterSingleton(settings);
            Mvx.RegisterSingleton(platform);
            Mvx.RegisterSingleton(insights);
            Mvx.RegisterSingleton(messenger);
            Mvx.RegisterSingleton(presenter);
            var app = new App();
            Mvx.RegisterSingleton<IMvxViewModelLocatorCollection>(app);
            Mvx.LazyConstructAndRegisterSingleton<IMvxViewModelLoader, MvxViewModelLoader>();
            app.Initialize();
        }
    }
}
