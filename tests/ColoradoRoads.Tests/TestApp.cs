/*
 * Starts a local road server, points a fresh settings file at its address, then wires the app with
 * this object serving as platform, error log and view presenter. Tests load view models through
 * the resolved loader, read what was shown, toasted or logged from the public lists, and poll with
 * Until for asynchronous screens. Api and Open resolve from the container that Wire fills, so they
 * work only after construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Cheesebaron.MvxPlugins.Settings;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using ColoradoRoads.Platform;
using ColoradoRoads.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using RoadInfoServer;
using Xunit;

namespace ColoradoRoads.Tests
{
    /// <summary>
    /// The app wired as its host wires it, against the road-information stand-in, recording what
    /// it shows, toasts and logs.
    /// </summary>
    public sealed class TestApp : IDisposable, IPlatform, IInsightsService, IMvxViewPresenter
    {
        public readonly RoadServer Server = new RoadServer();
        /// <summary>
        /// A Guid file name gives each instance its own settings file.
        /// </summary>
        public readonly ISettings Settings = new FileSettings(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
        public readonly List<IMvxViewModel> Shown = new List<IMvxViewModel>();
        public readonly List<string> Toasts = new List<string>();
        public readonly List<Exception> Errors = new List<Exception>();

        public TestApp()
        {
            // The server address is stored before wiring, so it is already in settings when the
            // app is wired.
            Settings.AddOrUpdateValue(RestApiService.BaseAddressKey, Server.Start().ToString());
            ConsoleHost.Program.Wire(Settings, this, this, this, new MvxMessengerHub());
        }

        public IRestApiService Api => Mvx.Resolve<IRestApiService>();

        public TViewModel Open<TViewModel>() where TViewModel : ViewModelBase
            => (TViewModel)Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest { ViewModelType = typeof(TViewModel) });

        public TViewModel Open<TViewModel, TParameter>(TParameter parameter) where TViewModel : ViewModelBase
        {
            var request = new MvxViewModelRequest { ViewModelType = typeof(TViewModel) };
            // The value passes through InitParameter and is stored under the key "parameter".
            request.ParameterValues["parameter"] = new InitParameter<TParameter>(parameter).parameter;
            return (TViewModel)Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request);
        }

        /// <summary>
        /// Enumerable.Last throws if no shown view model has this type.
        /// </summary>
        public TViewModel Last<TViewModel>() => Shown.OfType<TViewModel>().Last();

        public static async Task Until(Func<bool> condition)
        {
            // Checks up to 500 times, 20 ms apart (about 10 seconds), and stops early once the
            // condition holds.
            for (var i = 0; i < 500 && !condition(); i++)
            {
                await Task.Delay(20);
            }

            // A final check after the loop turns a timeout into a failed assertion.
            Assert.True(condition(), "the screen did not reach the expected state");
        }

        public void Dispose() => Server.Dispose();

        void IPlatform.ShowToast(string message) => Toasts.Add(message);

        string IPlatform.AppVersion => "1.0";

        string IPlatform.OS => "test";

        string IPlatform.DeviceId => "test";

        Task<string> IPlatform.ReadAssetFile(string path) => File.ReadAllTextAsync(Path.Combine(AppContext.BaseDirectory, "Assets", path));

        void IInsightsService.LogError(Exception e) => Errors.Add(e);

        void IMvxViewPresenter.Show(IMvxViewModel viewModel) => Shown.Add(viewModel);

        /// <summary>
        /// List.Remove drops only the first matching entry.
        /// </summary>
        void IMvxViewPresenter.Close(IMvxViewModel viewModel) => Shown.Remove(viewModel);
    }
}
