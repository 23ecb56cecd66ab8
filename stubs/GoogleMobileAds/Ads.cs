// Stand-in for Google Mobile Ads: no ad service here. A load completes on the next frame; a shown ad
// is printed and closed by its viewer on the next frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class BannerView
    {
        string adUnitId;
        public event EventHandler<EventArgs> AdLoaded, AdFailedToLoad;

        /// <summary>
        /// This stub ignores size and position and never raises AdFailedToLoad, unlike the real
        /// BannerView, which places the ad and can report a failed load.
        /// </summary>
        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Host.NextFrame(() =>
            {
                Debug.Log("Ad: banner " + adUnitId + " loaded");
                AdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Hide()
        {
            Debug.Log("Ad: banner " + adUnitId + " hidden");
        }
    }

    public class InterstitialAd
    {
        string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> AdClosing, AdClosed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Host.NextFrame(() => loaded = true);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            Debug.Log("Ad: showing " + adUnitId);
            Host.NextFrame(() =>
            {
                AdClosing?.Invoke(this, EventArgs.Empty);
                AdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
