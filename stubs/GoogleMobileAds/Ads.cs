// Stand-in for the rest of Google Mobile Ads (GoogleMobileAds.Api): LoadAd raises OnAdLoaded, an
// interstitial's Show opens and then closes it and the shown one loads no other ad, a banner stays
// until destroyed.
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }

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

    public class CustomNativeTemplateAd
    {
    }

    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("Google Mobile Ads: initialized " + appId);
        }
    }

    public abstract class AdView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected bool Loaded;
        protected bool Shown;

        /// <summary>
        /// The real plugin loads over the network and raises OnAdLoaded or OnAdFailedToLoad later;
        /// here the event fires inside LoadAd, and an interstitial that was already shown always
        /// fails.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            Loaded = !AdsStandIn.NotReady && !Shown;
            if (Loaded)
            {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = Shown ? "Already shown" : "No fill" });
            }
        }

        protected void Open()
        {
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }

        protected void Close()
        {
            Loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            Debug.Log("Google Mobile Ads: " + GetType().Name + " destroyed");
            Loaded = false;
        }
    }

    public class BannerView : AdView
    {
        readonly AdSize size;
        readonly string place;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            size = adSize;
            place = position.ToString();
        }

        public BannerView(string adUnitId, AdSize adSize, int x, int y)
        {
            size = adSize;
            place = string.Format("({0}, {1})", x, y);
        }

        public void Show()
        {
            Debug.Log("Google Mobile Ads: banner shown at " + place);
        }

        /// <summary>
        /// The plugin returns the size in device pixels, scaled by screen density; here it returns
        /// the AdSize numbers unchanged.
        /// </summary>
        public float GetWidthInPixels()
        {
            return size.Width;
        }

        public float GetHeightInPixels()
        {
            return size.Height;
        }
    }

    public class InterstitialAd : AdView
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public bool IsLoaded()
        {
            return Loaded;
        }

        public void Show()
        {
            Debug.Log("Google Mobile Ads: interstitial shown");
            Shown = true;
            Open();
            Close();
        }
    }
}
