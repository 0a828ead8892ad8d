/*
 * Wraps a publisher ad view in a frame layout, so that an ad is set up by binding a pair of banner
 * type and ad unit id to Data. The first non-null pair sizes the ad view through the banner-type
 * lookup, sets its unit id and loads an ad. Later pairs and null only raise PropertyChanged. The
 * constructor creates, centres and adds the inner ad view before any binding can set Data.
 */
using Android.Content;
using Android.Gms.Ads;
using Android.Gms.Ads.DoubleClick;
using Android.Util;
using Android.Views;
using Android.Widget;
using ColoradoRoads.Enums;
using ColoradoRoads.Platform;
using MvvmCross.Platform;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ColoradoRoads.Droid.Controlls
{
    public class AdMobBanner : FrameLayout, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        PublisherAdView adView;
        static IBannerTypeLookUp _bannerTypeLookUp;

        public Tuple<BannerType, string> Data
        {
            set
            {
                if (Equals(Data, value))
                {
                    return;
                }

                // A null AdUnitId marks a view that is not yet set up. Once the id is set, later
                // values skip this block and the loaded ad stays.
                if (value != null && adView.AdUnitId == null)
                {
                    // The lookup's result for Item1 is cast to AdSize and becomes the only size
                    // the view may serve.
                    adView.SetAdSizes(new AdSize[] { (AdSize)_bannerTypeLookUp.GetBannerType(value.Item1) });
                    adView.AdUnitId = value.Item2;

                    PublisherAdRequest.Builder builder = new PublisherAdRequest.Builder();

                    // The request marks these devices as test devices, this device's own IPlatform
                    // id among them.
                    builder.AddTestDevice("TEST_DEVICE_ID_1");
                    builder.AddTestDevice(Mvx.Resolve<IPlatform>().DeviceId);
                    builder.AddTestDevice("TEST_DEVICE_ID_2");
                    builder.AddTestDevice("TEST_DEVICE_ID_3");

                    adView.LoadAd(builder.Build());
                }

                OnPropertyChanged("Data");
            }

            get
            {
                // The getter rebuilds a pair from the view's current unit id, always with
                // SMART_BANNER as the type. So the equality check above matches only a value that
                // carries SMART_BANNER and the current unit id.
                return (new Tuple<BannerType, string>(BannerType.SMART_BANNER, adView.AdUnitId));
            }
        }

        static Dictionary<string, AdSize> SizeMap = new Dictionary<string, AdSize>
        {
            { "320x50", AdSize.Banner },
            { "320x100", AdSize.LargeBanner },
            { "300x250", AdSize.MediumRectangle },
            { "468x60", AdSize.FullBanner }
        };

        /// <summary>
        /// Resolved once for the class, on first use, from the MvvmCross container, so
        /// IBannerTypeLookUp must be registered by then.
        /// </summary>
        static AdMobBanner()
        {
            _bannerTypeLookUp = Mvx.Resolve<IBannerTypeLookUp>();
        }

        public AdMobBanner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            adView = new PublisherAdView(context);
            Android.Widget.FrameLayout.LayoutParams param = new Android.Widget.FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            param.Gravity = GravityFlags.Center;
            this.adView.LayoutParameters = param;

            AddView(adView);
        }

        public virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave a null delegate to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
