// Stand-in for Google Mobile Ads: no ad network is reached here. An interstitial ad loads at once, and when it is
// shown it "shows" (a line on the console) and is closed at once, calling its listener.
using System;

namespace Android.Gms.Ads
{
    public class AdListener
    {
        public virtual void OnAdClosed()
        {
        }
    }

    public class AdRequest
    {
    }
}

namespace Android.Gms.Ads.Interstitial
{
    public class InterstitialAd
    {
        private bool loaded;

        public InterstitialAd(Content.Context context)
        {
        }

        public AdListener AdListener { get; set; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }

            loaded = false;
            Console.WriteLine("InterstitialAd - Showing ad");
            AdListener?.OnAdClosed();
        }
    }
}
