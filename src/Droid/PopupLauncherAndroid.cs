/*
 * Uses an interstitial ad as the app's popup and keeps the next one loading ahead of time. The
 * constructor attaches a close listener and starts the first load, and each launch shows the
 * current ad and then requests another. When the user closes an ad, the listener restarts the game
 * page's animation if a page instance exists.
 */
using Android.Gms.Ads;
using Android.Gms.Ads.Interstitial;
using System;
using TruthOrDate.Tools.ExtensionMethods;

namespace TruthOrDate.Droid
{
    class PopupLauncherAndroid : Tools.RandomTools.PopupLauncher
    {
        private InterstitialAd interstitialAd;

        public PopupLauncherAndroid(InterstitialAd interstitialAd)
        {
            this.interstitialAd = interstitialAd;
            this.interstitialAd.AdListener = new CustomAdListener();
            PrepareNextLaunch();
        }

        public override void LaunchPopup()
        {
            Console.WriteLine("PopupLauncherAndroid - Launching popup");
            interstitialAd.Show();

            // The next ad is requested right after showing, so a later launch has one already
            // loading.
            PrepareNextLaunch();
        }

        private void PrepareNextLaunch()
        {
            Console.WriteLine("PopupLauncherAndroid - Preparing next launch");
            interstitialAd.LoadAd(new AdRequest());
        }

        private class CustomAdListener : AdListener
        {
            public override void OnAdClosed()
            {
                base.OnAdClosed();

                // With no game page set, closing an ad only logs a message.
                if (GamePage.instance == null)
                {
                    Console.WriteLine("PopupLauncherAndroid - On add closed called but GamePage instance is null");
                }
                else
                {
                    Console.WriteLine("PopupLauncherAndroid - On add closed called - initiating new animation");
                    GamePage.instance.InitiateAnimation();
                }
            }
        }
    }
}
