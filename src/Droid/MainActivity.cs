/*
 * Android entry activity: after the base setup and Forms.Init, it puts the Android versions of the
 * three RandomTools hooks into their static slots and then loads App.
 */
using Android.Gms.Ads.Interstitial;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace TruthOrDate.Droid
{
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);

            // The slots are filled before LoadApplication, so pages such as GamePage, which calls
            // PopupLauncher.instance, find them set.
            Tools.RandomTools.AppRater.instance = new AppRaterAndroid();
            Tools.RandomTools.KeyboardHider.instance = new KeyboardHiderAndroid(this);
            Tools.RandomTools.PopupLauncher.instance = new PopupLauncherAndroid(new InterstitialAd(this));

            LoadApplication(new App());
        }
    }
}
