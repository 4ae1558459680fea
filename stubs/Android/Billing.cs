// Stand-in for the Google Play store's billing: no store is reached here, so it answers unpaid: no price, nothing
// purchased, every purchase refused. Only a test's own call to SetPaid lets a payment go through.
using System;
using System.Threading.Tasks;

namespace Android.BillingClient
{
    public static class PlayStore
    {
        private static string price;
        private static string purchased;

        public static void SetPaid(string productPrice)
        {
            price = productPrice;
        }

        public static Task<string> GetPriceAsync(string productId)
        {
            return Task.FromResult(price);
        }

        public static Task<bool> PurchaseAsync(string productId)
        {
            Console.WriteLine("PlayStore - Purchase of " + productId + (price == null ? " refused" : " paid " + price));
            if (price != null)
            {
                purchased = productId;
            }

            return Task.FromResult(price != null);
        }

        public static Task<bool> IsPurchasedAsync(string productId)
        {
            return Task.FromResult(purchased == productId);
        }
    }
}
