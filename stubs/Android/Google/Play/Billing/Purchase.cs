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
    public partial class Purchase
    {
        public string Sku { get; set; }
        public string OrderId { get; set; }
        public string Token { get; set; }
        public int PurchaseState { get; set; }
        public string DeveloperPayload { get; set; }
        public string OriginalJson { get; set; }
        public string Signature { get; set; }
    }
}
