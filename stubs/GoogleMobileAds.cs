// Stand-in for the AdMob plugin (GoogleMobileAds.Api): the ad service is not rebuilt. A request
// loads at once and raises OnAdLoaded; Show counts a showing, then the ad closes and must be
// loaded again. A load fails only after a test's own call has set noFill.
using System;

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

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public enum AdPosition
    {
        Top,
        Bottom,
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(0, 0);

        public int width;
        public int height;

        public AdSize(int _width, int _height)
        {
            width = _width;
            height = _height;
        }
    }

    public class InterstitialAd
    {
        public static bool noFill;
        public static int shown;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        bool loaded;

        /// <summary>
        /// The ad unit id is ignored here, whereas the real InterstitialAd requests ads for that
        /// unit.
        /// </summary>
        public InterstitialAd(string _adUnitId)
        {
        }

        public void LoadAd(AdRequest _request)
        {
            if (noFill)
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                return;
            }
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                shown++;
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    public class BannerView
    {
        public AdSize size;
        public bool loaded;
        public bool visible = true;

        /// <summary>
        /// Only the size is kept: the ad unit id and the position are ignored, unlike the real
        /// banner, which loads for that unit and places itself there.
        /// </summary>
        public BannerView(string _adUnitId, AdSize _size, AdPosition _position)
        {
            size = _size;
        }

        public void LoadAd(AdRequest _request)
        {
            loaded = true;
        }

        public void Show()
        {
            visible = true;
        }

        public void Hide()
        {
            visible = false;
        }

        public void Destroy()
        {
            loaded = false;
            visible = false;
        }
    }
}
