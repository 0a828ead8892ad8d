/*
 * Sticker that carries banner identifiers, one for iOS and one for Android, and marks itself as a
 * banner through IBannerMarker. Both ids are stored side by side; nothing here chooses between
 * them.
 */
using ColoradoRoads.Enums;
using ColoradoRoads.Interfaces;
using ColoradoRoads.Platform;
using MvvmCross.Platform;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.ViewModels.I70
{
    [Preserve(AllMembers = true)]
    public class BannerView : Sticker, IBannerMarker
    {
        private string bannerIdIos;

        public string BannerIdIos
        {
            get { return bannerIdIos; }
            set
            {
                // Ordinal comparison, so assigning the same id again raises no notification.
                if (string.Equals(bannerIdIos, value))
                {
                    return;
                }

                bannerIdIos = value;
                RaisePropertyChanged(nameof(BannerIdIos));
            }
        }

        private string bannerIdDroid;

        public string BannerIdDroid
        {
            get { return bannerIdDroid; }
            set
            {
                if (string.Equals(bannerIdDroid, value))
                {
                    return;
                }

                bannerIdDroid = value;
                RaisePropertyChanged(nameof(BannerIdDroid));
            }
        }
    }
}
