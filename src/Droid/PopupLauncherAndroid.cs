using Android.Gms.Ads;
using Android.Gms.Ads.Interstitial;
using System;
using TruthOrDate.Tools.ExtensionMethods;

namespace TruthOrDate.Droid
{
    class PopupLauncherAndroid : Tools.RandomTools.PopupLauncher
    {
        public PopupLauncherAndroid(Object interstitialAd) { }

        public override void LaunchPopup()
        {
            Console.WriteLine("PopupLauncherAndroid - Launching popup");

            PrepareNextLaunch();
        }

        private void PrepareNextLaunch()
        {
            Console.WriteLine("PopupLauncherAndroid - Preparing next launch");
        }

        private class CustomAdListener : AdListener
        {
            public override void OnAdClosed()
            {
                base.OnAdClosed();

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
