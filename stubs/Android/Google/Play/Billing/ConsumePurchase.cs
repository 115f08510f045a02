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
    public partial class ConsumePurchase : Request<Response>
    {
        private readonly Purchase purchase;

        public ConsumePurchase(Purchase purchase, int requestId) : base(requestId) { this.purchase = purchase; }

        internal override Response Answer()
        {
            if (!BillingService.Owned.HasPurchase(purchase.Sku))
                return new Response { ResponseCode = 8 };
            BillingService.Owned.ErasePurchase(purchase.Sku);
            return new Response();
        }
    }
}
