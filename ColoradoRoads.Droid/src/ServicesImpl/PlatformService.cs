using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Provider;
using Android.Widget;
using ColoradoRoads.Platform;

namespace ColoradoRoads.Droid.ServicesImpl
{
    /// <summary>
    /// Android side of IPlatform; everything works on the application context.
    /// </summary>
    public class PlatformService : IPlatform
    {
        public void ShowToast(string message)
        {
            Toast.MakeText(Application.Context, message, ToastLength.Short).Show();
        }

        public string AppVersion => Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName;

        public string OS => $"Android {Build.VERSION.Release}";

        public string DeviceId => Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);

        /// <summary>
        /// Reads a file shipped in the app's Assets folder as text.
        /// </summary>
        public async Task<string> ReadAssetFile(string path)
        {
            using (var reader = new StreamReader(Application.Context.Assets.Open(path)))
            {
                return await reader.ReadToEndAsync();
            }
        }
    }
}
