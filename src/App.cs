/*
 * Forms application whose first page is a new MainPage; it calls Settings.UpdatePurchaseStatus
 * whenever it starts.
 */
using Xamarin.Forms;

namespace TruthOrDate
{
    public class App : Application
    {
        public App()
        {
            MainPage = new MainPage();
        }

        protected override void OnStart()
        {
            Settings.UpdatePurchaseStatus();
        }
    }
}
