// Stand-in for the Google Play in-app billing service (Google.Play.Billing). The store answers
// unpaid: it lists only the products put in Catalog, and Buy answers "user canceled" (1) unless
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
        /// <summary>The store's product listings, by SKU (empty: the store lists nothing).</summary>
        public static Dictionary<string, SkuDetails> Catalog { get; } = new Dictionary<string, SkuDetails>();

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
