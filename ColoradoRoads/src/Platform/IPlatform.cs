/*
 * Platform services: toast messages, app version, OS, device id, and asynchronous reading of an
 * asset file by path.
 */
using System.Threading.Tasks;

namespace ColoradoRoads.Platform
{
    public interface IPlatform
    {
        void ShowToast(string message);

        string AppVersion { get; }

        string OS { get; }

        string DeviceId { get; }

        Task<string> ReadAssetFile(string path);
    }
}
