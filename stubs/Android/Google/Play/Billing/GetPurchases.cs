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
    public partial class GetPurchases : Request<GetPurchasesResponse>
    {
        public GetPurchases(string itemType, int requestId) : base(requestId) { }

        internal override GetPurchasesResponse Answer()
        {
            return new GetPurchasesResponse { PurchasedItems = BillingService.Owned.ToList() };
        }
    }
}
