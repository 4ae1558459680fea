/*
 * Shows an overlay that offers the in-app purchase for a locked mode and handles taps on it. The
 * constructor runs the entry sequence: it fades the background to 0.75 opacity, hides the back
 * hint and schedules its reveal, fills the labels for the active language, starts a background
 * price lookup, and slides the purchase frame in from the top. The price is fetched off the UI
 * thread and written back on the main thread, so it can appear after the view is already visible.
 * A background tap hands dismissal to SelectModePage, and the buy tap starts the purchase.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TruthOrDate.CustomViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PurchaseExtremeView : Grid
    {
        public PurchaseExtremeView()
        {
            InitializeComponent();

            // The fade is not awaited, so it runs alongside the remaining setup steps instead of
            // delaying them.
            FadingBackground.FadeTo(0.75, 250);

            ShowBackLabel();
            SetLabels();
            SetPricingText();

            Animations.DownFromTop(ActionViewPremiumFrame);
        }

        void ShowBackLabel()
        {
            // Opacity is zeroed first so the hint stays invisible until the timer fires. Returning
            // false from the callback stops the timer after one tick, so the fade-in happens once,
            // about 5 seconds after construction.
            BackLabel.Opacity = 0;
            Device.StartTimer(TimeSpan.FromSeconds(5), () =>
            {
                BackLabel.FadeTo(1, 250);
                return false;
            });
        }

        void SetLabels()
        {
            // The language checks are separate ifs rather than else-ifs. When none of them
            // matches, this method sets no text, and the labels keep whatever they already had.
            if (Settings.IsDanish())
            {
                BackLabel.Text = "(tryk for at gå tilbage)";
                // The header is built from spans so that only the mode name is bold and the rest
                // of the phrase uses the normal weight.
                FormattedString str = new FormattedString();
                str.Spans.Add(new Span { Text = "Hardcore", FontAttributes = FontAttributes.Bold });
                str.Spans.Add(new Span { Text = " er låst" });
                HeaderLabel.FormattedText = str;
                FormattedString accessText = new FormattedString();
                accessText.Spans.Add(new Span { Text = "Få adgang til " });
                accessText.Spans.Add(new Span { Text = "Hardcore", FontAttributes = FontAttributes.Bold });
                CheckLabelOne.FormattedText = accessText;
                CheckLabelTwo.Text = "Slip af med reklamer";
                ButtonLabel.Text = "K Ø B";
                ThisIsOnlyPurchaseLabel.Text = "(dette er det eneste køb i appen. Køb én gang og kun én gang)";
            }

            if (Settings.IsEnglish())
            {
                BackLabel.Text = "(click to go back)";
                FormattedString str = new FormattedString();
                str.Spans.Add(new Span { Text = "Hardcore", FontAttributes = FontAttributes.Bold });
                str.Spans.Add(new Span { Text = " is locked" });
                HeaderLabel.FormattedText = str;
                FormattedString accessText = new FormattedString();
                accessText.Spans.Add(new Span { Text = "Get access to " });
                accessText.Spans.Add(new Span { Text = "Hardcore", FontAttributes = FontAttributes.Bold });
                CheckLabelOne.FormattedText = accessText;
                CheckLabelTwo.Text = "No more ads!";
                ButtonLabel.Text = "B U Y";
                ThisIsOnlyPurchaseLabel.Text = "(this is the only purchase in the app. Buy once and only once)";
            }

            if (Settings.IsSwedish())
            {
                BackLabel.Text = "(klicka för att gå tillbaka)";
                FormattedString str = new FormattedString();
                str.Spans.Add(new Span { Text = "Hardcore", FontAttributes = FontAttributes.Bold });
                str.Spans.Add(new Span { Text = " är låst" });
                HeaderLabel.FormattedText = str;
                FormattedString accessText = new FormattedString();
                accessText.Spans.Add(new Span { Text = "Få tillgång till " });
                accessText.Spans.Add(new Span { Text = "Hardcore", FontAttributes = FontAttributes.Bold });
                CheckLabelOne.FormattedText = accessText;
                CheckLabelTwo.Text = "Bli av med annonser";
                ButtonLabel.Text = "K Ö P A";
                ThisIsOnlyPurchaseLabel.Text = "(detta är det enda köpet i appen. Köp en gång och bara en gång)";
            }

            if (Settings.IsNorwegian())
            {
                BackLabel.Text = "(klikk for å gå tilbake)";
                FormattedString str = new FormattedString();
                str.Spans.Add(new Span { Text = "Hardcore", FontAttributes = FontAttributes.Bold });
                str.Spans.Add(new Span { Text = " er låst" });
                HeaderLabel.FormattedText = str;
                FormattedString accessText = new FormattedString();
                accessText.Spans.Add(new Span { Text = "Få tilgang til " });
                accessText.Spans.Add(new Span { Text = "Hardcore", FontAttributes = FontAttributes.Bold });
                CheckLabelOne.FormattedText = accessText;
                CheckLabelTwo.Text = "Ingen flere annonser!";
                ButtonLabel.Text = "K J Ø P E ";
                ThisIsOnlyPurchaseLabel.Text = "(dette er det eneste kjøpet i appen. Kjøp én gang og kun én gang)";
            }
        }

        void SetPricingText()
        {
            // Task.Run moves the lookup to a pool thread, so the constructor returns without
            // waiting for it. The returned task is not stored or awaited.
            Task.Run(async () =>
            {
                string pricingString = await Purchase.InAppPurchaseManager.GetPricingString();

                // The label may only be changed on the main thread, so the result is marshalled
                // back before it is assigned.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // A null result clears the label to an empty string instead of leaving any
                    // earlier text in place.
                    if (pricingString != null)
                    {
                        PriceLabel.Text = pricingString;
                    }
                    else
                    {
                        PriceLabel.Text = "";
                    }
                });
            });
        }

        void OnBackgroundTapped(System.Object sender, System.EventArgs e)
        {
            // Removing this overlay is delegated to the object returned by
            // SelectModePage.Instance(). The view does not remove itself.
            SelectModePage.Instance().ClearPurchaseExtremeView();
        }

        void BuyPremiumTabbed(System.Object sender, System.EventArgs e)
        {
            // Only starts the purchase flow. The overlay stays open, and nothing in this method
            // reacts to the purchase outcome.
            Purchase.InAppPurchaseManager.InitiatePurchase();
        }
    }
}
