// The platform services that the Android host gives the core, as a console prints them.
using System;
using System.IO;
using System.Threading.Tasks;
using ColoradoRoads.Platform;
using MvvmCross.Platform.Core;

namespace ConsoleHost
{
    public class ConsolePlatform : IPlatform, IInsightsService, IMvxMainThreadDispatcher
    {
        public void ShowToast(string message) => Console.WriteLine($"[toast] {message}");

        public string AppVersion => typeof(ConsolePlatform).Assembly.GetName().Version.ToString();

        public string OS => Environment.OSVersion.ToString();

        public string DeviceId => Environment.MachineName;

        /// <summary>
        /// The Droid project's Assets folder is copied beside this program.
        /// </summary>
        public Task<string> ReadAssetFile(string path)
            => File.ReadAllTextAsync(Path.Combine(AppContext.BaseDirectory, "Assets", path));

        public void LogError(Exception e) => Console.WriteLine($"[log] {e.GetType().Name}: {e.Message}");

        /// <summary>
        /// One action at a time stands in for the single main thread.
        /// </summary>
        public bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            lock (this)
            {
                action();
            }

            return true;
        }
    }
}
