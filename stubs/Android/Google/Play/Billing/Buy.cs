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
    public partial class Buy : Request<BuyResponse>
    {
        private readonly string sku;
        private readonly string payload;

        public Buy(string sku, int requestId, string itemType, string developerPayload) : base(requestId)
        {
            this.sku = sku;
            this.payload = developerPayload;
        }

        internal override BuyResponse Answer()
        {
            if (BillingService.Owned.HasPurchase(sku))
                return new BuyResponse { ResponseCode = 7 };
            if (!BillingService.ApprovePurchases)
                return new BuyResponse { ResponseCode = 1 };
            var token = Guid.NewGuid().ToString("N");
            var purchase = new Purchase { Sku = sku, OrderId = "GPA." + token.Substring(0, 16), Token = token, PurchaseState = 0, DeveloperPayload = payload };
            purchase.OriginalJson = System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, object> {
                { "orderId", purchase.OrderId }, { "productId", sku }, { "purchaseState", 0 }, { "developerPayload", payload }, { "purchaseToken", token } });
            purchase.Signature = "";
            BillingService.Owned.Add(purchase);
            return new BuyResponse { Purchase = purchase };
        }
    }
}
