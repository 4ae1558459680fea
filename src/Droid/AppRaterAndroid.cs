/*
 * Overrides the shared AppRater's RateApp to open the store listing with an Android view intent,
 * logging any failure instead of throwing.
 */
using System;
using Android.Content;
using Android.App;
using Uri = Android.Net.Uri;

namespace TruthOrDate.Droid
{
    class AppRaterAndroid : Tools.RandomTools.AppRater
    {
        public override void RateApp()
        {
            try
            {
                // Link to the app's market page on Android
                Uri uri = Uri.Parse("market://details?id=com.elririx.truthordare");
                Intent goToMarket = new Intent(Intent.ActionView);
                // Starting an activity from the application context rather than an activity
                // requires the new-task flag.
                goToMarket.SetFlags(ActivityFlags.NewTask);
                goToMarket.SetData(uri);
                Android.App.Application.Context.StartActivity(goToMarket);
            }
            catch (Exception e)
            {
                Console.WriteLine("AppRater - Failed to rate app with exception " + e);
            }
        }
    }
}
