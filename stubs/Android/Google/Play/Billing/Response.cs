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
    public partial class Response
    {
        /// <summary>Play billing codes: 0 ok, 1 user canceled, 4 item unavailable, 7 already owned, 8 not owned.</summary>
        public int ResponseCode { get; set; }
        public bool Success { get { return ResponseCode == 0; } }
    }
}
