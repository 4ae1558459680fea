/*
 * Wraps store calls for one product: it fetches the price and runs a purchase. On success, the
 * purchase calls Settings.SaveHasPurchased and SelectModePage's OnExtremePurchased. The product
 * counts as bought when Settings.HasPurchased is true or, failing that, when PlayStore reports it
 * purchased.
 */
using System;
using System.Threading.Tasks;
using Android.BillingClient;

namespace TruthOrDate.Purchase
{
    public static class InAppPurchaseManager
    {
        private static readonly string ExtremeProductId = "com.elririx.truthordare.hardcore";

        public static Task<string> GetPricingString()
        {
            return PlayStore.GetPriceAsync(ExtremeProductId);
        }

        public static async void InitiatePurchase()
        {
            Console.WriteLine("InAppPurchaseManager - Initiating purchase");
            if (await PlayStore.PurchaseAsync(ExtremeProductId))
            {
                Settings.SaveHasPurchased();
                SelectModePage.Instance().OnExtremePurchased();
            }
            else
            {
                Console.WriteLine("InAppPurchaseManager - Purchase was not completed");
            }
        }

        public static async Task<bool> WasExtremeAccessPurchased()
        {
            // The || short-circuits, so the store is queried only when Settings reports no
            // purchase.
            return Settings.HasPurchased() || await PlayStore.IsPurchasedAsync(ExtremeProductId);
        }
    }
}
