/*
 * Lets the player pick one of three game levels and hands the level number, 1 to 3, to
 * PageManager. Instance() creates one shared page lazily; on every call it reapplies the localized
 * texts, restarts the wheel rotation and refreshes the lock icon. Level three is gated by an
 * extreme-access purchase check. Without it, a PurchaseExtremeView overlay is added to the grid,
 * and OnExtremePurchased later removes it and fades the lock out. The hardware back button is
 * redirected to the main page.
 */
using System;
using System.Threading.Tasks;
using TruthOrDate.CustomViews;
using TruthOrDate.Helpers;
using TruthOrDate.Purchase;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TruthOrDate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectModePage : ContentPage
    {
        /// <summary>
        /// Public and static, so other code can read or replace the shared page directly without
        /// going through Instance().
        /// </summary>
        public static SelectModePage instance;
        /// <summary>
        /// The refresh steps run on every call, not just the first, so returning to the page picks
        /// up a changed language or purchase state.
        /// </summary>
        public static SelectModePage Instance()
        {
            if (instance == null)
            {
                instance = new SelectModePage();
            }
            instance.SetupLabels();
            instance.SpinWheel();
            instance.UpdateLockOpacity();
            return instance;
        }


        /// <summary>
        /// Private, so the page can be obtained only through Instance().
        /// </summary>
        private SelectModePage()
        {
            InitializeComponent();
            LevelOneHeaderLabel.SetBold();
            LevelTwoHeaderLabel.SetBold();
            LevelThreeHeaderLabel.SetBold();
        }

        private void UpdateLockOpacity()
        {
            // The purchase query runs on a background task and only the fade is posted to the main
            // thread. If purchased, the goal is 0 and the lock fades out over 1000 ms. If not
            // purchased, it fades back to 1 over 500 ms.
            Task.Run(async () => {
                var wasPurchased = await InAppPurchaseManager.WasExtremeAccessPurchased();

                double goalOpacity = wasPurchased ? 0 : 1;
                // Skipping when already at the target keeps repeated Instance() calls from
                // restarting the fade.
                if (LockIconImage.Opacity == goalOpacity)
                    return;

                Device.BeginInvokeOnMainThread(() => {
                    if (wasPurchased)
                        LockIconImage.FadeTo(goalOpacity, 1000, Easing.Linear);
                    else
                        LockIconImage.FadeTo(goalOpacity, 500, Easing.Linear);

                });
            });
        }

        private void SpinWheel()
        {
            Device.BeginInvokeOnMainThread(async () => {
                // RotateTo targets an absolute angle: 36000 degrees over 100 * 1000 ms is 100
                // turns in 100 s, one turn per second. A later call animates from the current
                // rotation toward that same target.
                await MenuWheel.RotateTo(36000, 100 * 1000, Easing.Linear);
            });
        }

        private void SetupLabels()
        {
            // The language checks are separate ifs. If none matches, the labels keep their XAML
            // text; if several match, the last block wins.
            if (Settings.IsDanish())
            {
                LevelOneHeaderLabel.Text = "K E D E L I G T";
                LevelOneContentLabel.Text = "Det kedelige level er perfekt hvis du spiller med din mormor";

                LevelTwoHeaderLabel.Text = "F R Æ K T";
                LevelTwoContentLabel.Text = "Uha! Det frække level indeholder sjove og frække udfordringer og spørgsmål. God til at bryde isen, og få festen igang!";

                LevelThreeHeaderLabel.Text = "H A R D C O R E";
                LevelThreeContentLabel.Text = "Dette level er til jer der KUN vil have frække udfordringer og spørgsmål. Dette level vil med garanti teste dine personlige grænser...";
            }

            if (Settings.IsEnglish())
            {
                LevelOneHeaderLabel.Text = "C L A S S I C";
                LevelOneContentLabel.Text = "This is the easy and softest level, which will barely get your party started";

                LevelTwoHeaderLabel.Text = "D I R T Y";
                LevelTwoContentLabel.Text = "This level contains somewhat dirty questions, and is the easiest way to kickstart your party!";

                LevelThreeHeaderLabel.Text = "H A R D C O R E";
                LevelThreeContentLabel.Text = "Sometimes you REALLY need to let go.. This extreme level will for sure challenge your limits";
            }

            if (Settings.IsSwedish())
            {
                LevelOneHeaderLabel.Text = "K L A S S I S K T";
                LevelOneContentLabel.Text = "'Lätta' nivån, denna kommer mjukstarta din fest";

                LevelTwoHeaderLabel.Text = "S N U S K I G T";
                LevelTwoContentLabel.Text = "'Medium' nivån innehåller någorlunda snuskiga frågor, och år det lättaste sättet att kickstarta din fest!";

                LevelThreeHeaderLabel.Text = "H A R D C O R E";
                LevelThreeContentLabel.Text = "Ibland måste man släppa taget.. 'Extreme' nivän kommer med säkerhet pressa dina gränser";
            }

            if (Settings.IsNorwegian())
            {
                LevelOneHeaderLabel.Text = "K L A S S I S K";
                LevelOneContentLabel.Text = "'Klassisk' er den letteste av nivåene, og vil såvidt få i gang festen!";

                LevelTwoHeaderLabel.Text = "D I R T Y";
                LevelTwoContentLabel.Text = "'Dirty' er nivået som har en del dirty spørsmål og utfordringer, som vil kickstarte festen!";

                LevelThreeHeaderLabel.Text = "H A R D C O R E";
                LevelThreeContentLabel.Text = "Noen ganger må man bare slippe seg løs! 'Ekstremt' er nivået som setter deg og vennene dine ordentlig på prøve!";
            }
        }

        void OnButtonModeOneClicked(object sender, EventArgs args)
        {
            PageManager.Instance().SwitchToGamePage(1);
        }

        void OnButtonModeTwoClicked(object sender, EventArgs args)
        {
            PageManager.Instance().SwitchToGamePage(2);
        }

        /// <summary>
        /// async void is needed here so an event handler can await the purchase check.
        /// </summary>
        async void OnButtonModeThreeClicked(object sender, EventArgs args)
        {
            Console.WriteLine("SelectModePage - On Button mode three clicked. Checking if access has been purchased");
            bool wasPurchased = await InAppPurchaseManager.WasExtremeAccessPurchased();
            if (wasPurchased) { 
                PageManager.Instance().SwitchToGamePage(3);
                return;
            }
            Console.WriteLine("SelectModePage - Access has not been purchased. Proceeding with purchase");
            // The overlay is laid on the grid and the handler returns at once, without waiting for
            // the purchase outcome. The overlay is removed by ClearPurchaseExtremeView or
            // OnExtremePurchased.
            SelectModeGrid.Children.Add(new PurchaseExtremeView());
            Console.WriteLine("SelectModePage - Purchase procedure completed. Checking if purchase again");
        }

        public void ClearPurchaseExtremeView()
        {
            // Only the first PurchaseExtremeView found is removed. Returning right after Remove
            // stops the loop from enumerating a collection it has just changed.
            foreach (View child in SelectModeGrid.Children)
            {
                if (child is PurchaseExtremeView)
                {
                    SelectModeGrid.Children.Remove(child);
                    return;
                }
            }
        }

        public void OnExtremePurchased()
        {
            // Posting to the main thread lets callers on any thread use this method. The nested
            // post queues the lock fade after the overlay removal.
            Device.BeginInvokeOnMainThread(() => {
                ClearPurchaseExtremeView();
                Device.BeginInvokeOnMainThread(() => {
                    LockIconImage.FadeTo(0, 1000, Easing.Linear);
                });
            });
        }

        void OnBackButtonTapped()
        {
            Console.WriteLine("SelectModePage - On Back Button tapped");
            PageManager.Instance().SwitchToMainPage();
        }

        /// <summary>
        /// Returning true marks the back press as handled, so the default page pop does not run and
        /// PageManager switches pages instead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            OnBackButtonTapped();
            return true;
        }
    }
}
