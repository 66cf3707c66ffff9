// Stand-in for the Tnk ad plugin (TnkAd.Plugin): the ad service is not rebuilt. As the AdMob
// stand-in: an ad prepared loads at once, a shown ad counts a showing, closes and must be
// prepared again, and a load fails only after a test's own call has set noFill.
using System;
using System.Collections.Generic;

namespace TnkAd
{
    public class Plugin
    {
        public static Plugin Instance = new Plugin();

        public bool noFill;
        public int shown;

        public event Action<string> OnLoadFailed;
        public event Action<string> OnClosed;

        HashSet<string> loaded = new HashSet<string>();

        public void prepareInterstitialAd(string _placement)
        {
            Prepare(_placement);
        }

        public bool hasInterstitialAd(string _placement)
        {
            return loaded.Contains(_placement);
        }

        public void showInterstitialAd(string _placement)
        {
            Show(_placement);
        }

        public void prepareVideoAd(string _placement)
        {
            Prepare(_placement);
        }

        public bool hasVideoAd(string _placement)
        {
            return loaded.Contains(_placement);
        }

        public void showVideoAd(string _placement)
        {
            Show(_placement);
        }

        void Prepare(string _placement)
        {
            if (noFill)
            {
                OnLoadFailed?.Invoke(_placement);
                return;
            }
            loaded.Add(_placement);
        }

        void Show(string _placement)
        {
            if (loaded.Remove(_placement))
            {
                shown++;
                OnClosed?.Invoke(_placement);
            }
        }
    }
}
