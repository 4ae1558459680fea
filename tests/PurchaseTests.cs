/*
 * Checks the locked Hardcore level against the store. A refused purchase leaves it locked, while a
 * paid one unlocks it, removes the ads, and is restored at the next launch from the store's
 * purchase record alone.
 */
using System.Linq;
using Android.BillingClient;
using Xunit;

namespace TruthOrDate.Tests
{
    public class PurchaseTests : PhoneTest
    {
        /// <summary>
        /// The purchase panel's texts in screen order, from its header down to the buy button.
        /// </summary>
        private static readonly string[] PurchaseView = { "Hardcore is locked", "material_check_icon", "Get access to Hardcore", "material_check_icon", "No more ads!", "B U Y" };

        [Fact]
        public void HardcoreStaysLockedWhenTheStoreRefuses()
        {
            Start();
            AddPlayers("Alex");
            var screen = Do("tap START", "tap H A R D C O R E");

            Assert.Equal(PurchaseView, screen.SkipWhile(line => line != "Hardcore is locked").Take(6));
            // The panel lies over a fading backdrop, and tapping that backdrop is how the panel is
            // closed.
            Assert.Contains("[FadingBackground]", screen);
            Assert.DoesNotContain("(click to go back)", screen);

            screen = Do("tap B U Y");
            Assert.Contains("PlayStore - Purchase of com.elririx.truthordare.hardcore refused", Log.ToString());
            Assert.Contains("B U Y", screen);
            Assert.Contains("material_lock_black.png", screen);

            // Tapping the backdrop closes the panel without unlocking the level, and tapping the
            // level again reopens the panel.
            screen = Do("tap FadingBackground");
            Assert.DoesNotContain("B U Y", screen);
            Assert.Contains("material_lock_black.png", screen);
            Assert.Contains("B U Y", Do("tap H A R D C O R E"));
        }

        [Fact]
        public void PaidHardcoreUnlocksWithoutAdsAndTheStoreRestoresItAtStart()
        {
            // The price is set before Start(newDevice: false), which keeps the store's state
            // instead of resetting it, so the store answers with this price.
            PlayStore.SetPaid("29,00 kr.");
            Start(newDevice: false);
            AddPlayers("Alex");
            var screen = Do("tap START", "tap H A R D C O R E");
            // The price appears on the line right after B U Y.
            Assert.Equal("29,00 kr.", screen.SkipWhile(line => line != "B U Y").ElementAt(1));

            screen = Do("tap B U Y");
            Assert.DoesNotContain("B U Y", screen);
            Assert.DoesNotContain("material_lock_black.png", screen);
            screen = Do("tap H A R D C O R E");
            // The game screen has exactly these lines: the [AdBanner] line that GameTests shows
            // for unpaid play is absent.
            Assert.Equal(new[] { "=== GamePage ===", "wheel_default.png", "Alex", "TRUTH", "DARE" }, screen);

            Do("quit");
            // Emptying the Properties removes the stored players and settings, so after this Start
            // the unlock can only come from the store's purchase record.
            WriteProperties("{}");
            Start(newDevice: false);
            AddPlayers("Alex");
            Assert.DoesNotContain("[AdBanner]", Do("tap START", "tap C L A S S I C"));
            for (var round = 1; round <= 5; round++)
            {
                Do("tap TRUTH", "tap NEXT");
            }

            // Five full rounds pass without an interstitial ad, whereas unpaid play shows one
            // after round five.
            Assert.DoesNotContain("InterstitialAd - Showing ad", Log.ToString());
        }
    }
}
