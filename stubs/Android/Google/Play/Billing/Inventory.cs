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
    public partial class Inventory
    {
        private readonly List<Purchase> purchases = new List<Purchase>();

        public bool HasPurchase(string sku) { lock (purchases) return purchases.Any(p => p.Sku == sku); }

        public Purchase GetPurchase(string sku) { lock (purchases) return purchases.FirstOrDefault(p => p.Sku == sku); }

        public void ErasePurchase(string sku) { lock (purchases) purchases.RemoveAll(p => p.Sku == sku); }

        internal void Add(Purchase purchase) { lock (purchases) purchases.Add(purchase); }

        internal List<Purchase> ToList() { lock (purchases) return purchases.ToList(); }
    }
}
