// Stand-in for the Google Play in-app billing service (Google.Play.Billing). The store answers
// unpaid: it lists the products in Catalog, and Buy answers "user canceled" (1) unless
// ApprovePurchases is set (by a test), so nothing is ever bought unless a test's own call says so.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace Google.Play.Billing
{
    public partial class BillingService
    {
        /// <summary>
        /// The store's product listings, by SKU: the game's products as the store's console holds
        /// them (Play adds the app's name to each title).
        /// </summary>
        public static Dictionary<string, SkuDetails> Catalog { get; } = new[]
        {
            Listing("difficulty", "Hard and Expert", "Unlocks the Hard and Expert difficulties", "$0.99"),
            Listing("doubler", "Coin doubler", "Doubles the free coins of every day", "$1.99"),
            Listing("fanpack", "Fan pack", "A bundle for fans, with Hard and Expert", "$2.99"),
            Listing("coins100", "100 coins", "100 coins to buy sheets with", "$0.99"),
            Listing("coins300", "300 coins", "300 coins to buy sheets with", "$1.99"),
            Listing("coins500", "500 coins", "500 coins to buy sheets with", "$2.99"),
            Listing("coins1000", "1000 coins", "1000 coins to buy sheets with", "$4.99"),
        }.ToDictionary(details => details.Sku);

        private static SkuDetails Listing(string sku, string title, string description, string price)
        {
            return new SkuDetails { Sku = sku, Type = "inapp", Title = title + " (PrinoZa)", Description = description, Price = price };
        }

        /// <summary>When true, Buy completes the purchase; when false the user cancels it.</summary>
        public static bool ApprovePurchases { get; set; }

        /// <summary>The purchases the user owns at the store.</summary>
        private static readonly Inventory owned = new Inventory();

        private readonly IPlayListener listener;

        public BillingService(Activity activity, IPlayListener listener)
        {
            this.listener = listener;
        }

        public bool Connected { get; private set; }

        public Inventory CurrentInventory { get { return owned; } }

        public Task<bool> Connect()
        {
            Connected = true;
            if (listener != null) listener.Connected();
            return Task.FromResult(true);
        }

        public bool HandleActivityResult(int requestCode, int resultCode, Intent data)
        {
            return false;
        }

        public Task<TResponse> SendRequest<TResponse>(Request<TResponse> request) where TResponse : Response
        {
            return Task.FromResult(request.Answer());
        }

        internal static Inventory Owned { get { return owned; } }
    }
}
