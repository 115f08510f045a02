/*
 * Wraps the Google Play billing service in static async calls that list, buy, consume and fetch
 * receipts for in-app products. SetProducts must run first, since it creates the service on the
 * game activity and the other calls, apart from TryHandleActivityResult, use it directly. Each
 * async call connects on demand, then sends one request tagged with the shared requestId counter.
 * Failed connections or requests end in an empty list or null.
 */
using System;
using System.Collections.Generic;
using System.Json;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Google.Play.Billing;

namespace DalviLia.Framework.Store
{
    public static class IAPManager
    {
        private static BillingService billingService;
        private static GooglePlayListener googlePlayListener;
        /// <summary>
        /// Each request takes the current value and then increments it, so ids start at 1.
        /// </summary>
        private static int requestId = 1;
        private static string appName;

        /// <summary>
        /// Maps SKU to type; its keys are the SKUs that GetProducts queries and returns.
        /// </summary>
        private static Dictionary<string, InAppProductType> products;

        public static void SetProducts(Dictionary<string, InAppProductType> products, string appName)
        {
            IAPManager.products = products;
            IAPManager.googlePlayListener = new GooglePlayListener();
            // Calling SetProducts again replaces both the service and the listener.
            IAPManager.billingService = new BillingService(Microsoft.Xna.Framework.Game.Activity as Activity, googlePlayListener);
            IAPManager.appName = appName;
        }

        public static bool TryHandleActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Returns false before SetProducts has run.
            if (billingService == null)
                return false;

            return billingService.HandleActivityResult(requestCode, (int)resultCode, data);
        }

        public static async Task<List<InAppProduct>> GetProducts()
        {
            List<InAppProduct> result = new List<InAppProduct>();

            if (!billingService.Connected)
            {
                bool connected = await billingService.Connect();
                if (!connected)
                    return result;
            }

            var skuResult = await billingService.SendRequest(new GetSkuDetails("inapp", requestId++, products.Keys.ToList()));
            if (!skuResult.Success)
                return result;
            
            foreach (var detail in skuResult.Details)
            {
                // Details for SKUs outside the map are dropped, and the suffix " (appName)" is cut
                // from titles: with appName "Game", "Gold Pack (Game)" becomes "Gold Pack".
                if (products.ContainsKey(detail.Sku))
                    result.Add(new InAppProduct(detail.Sku, detail.Title.Replace(" (" + appName + ")", ""), detail.Description, detail.Price, products[detail.Sku]));
            }

            return result;
        }

        public static async Task<string> PurchaseProduct(string productId)
        {
            if (!billingService.Connected)
            {
                bool connected = await billingService.Connect();
                if (!connected)
                    return null;
            }

            var response = await billingService.SendRequest(new Buy(productId, requestId++, "inapp", ""));
            // Code 7 is checked before Success and answered with GetReceipt(productId), which
            // reads the inventory or queries purchases.
            if (response.ResponseCode == 7)
            {
                var item = await GetReceipt(productId);
                return item;
            }
            if (!response.Success)
                return null;

            // After a successful buy, the receipt comes from CurrentInventory; the result is null
            // if the purchase is not there.
            if (!billingService.CurrentInventory.HasPurchase(productId))
                return null;

            var purchase = billingService.CurrentInventory.GetPurchase(productId);
            return GetReceipt(purchase);
        }

        /// <summary>
        /// Returns at once for unknown ids, durables or SKUs absent from the inventory; otherwise
        /// it starts a consume request without awaiting it.
        /// </summary>
        public static void ReportFullfilment(string productId)
        {
            InAppProductType productType;
            if (!products.TryGetValue(productId, out productType))
                return;

            if (productType == InAppProductType.Durable)
                return;

            if (!billingService.CurrentInventory.HasPurchase(productId))
                return;

            var purchase = billingService.CurrentInventory.GetPurchase(productId);
            billingService.SendRequest(new ConsumePurchase(purchase, requestId++))
                .ContinueWith(task =>
                {
                    // The SKU leaves the inventory only when the consume succeeds.
                    if (task.Result.Success)
                        billingService.CurrentInventory.ErasePurchase(purchase.Sku);
                });
        }

        public static async Task<List<string>> GetPurchasedProducts()
        {
            List<string> result = new List<string>();

            if (!billingService.Connected)
            {
                bool ok = await billingService.Connect();
                if (!ok)
                    return result;
            }

            var purchasesResult = await billingService.SendRequest(new GetPurchases("inapp", requestId++));
            if (!purchasesResult.Success)
                return result;

            // Returns the SKUs of state-0 purchases, not filtered by the product map.
            return purchasesResult.PurchasedItems.Where(purchase => purchase.PurchaseState == 0).Select(purchase => purchase.Sku).ToList();
        }

        public static async Task<string> GetReceipt(string productId)
        {
            if (!billingService.Connected)
            {
                bool connected = await billingService.Connect();
                if (!connected)
                    return null;
            }

            // The cached inventory is tried first, so no request is sent when the purchase is
            // already known.
            if (billingService.CurrentInventory.HasPurchase(productId))
                return GetReceipt(billingService.CurrentInventory.GetPurchase(productId));

            var purchasesResult = await billingService.SendRequest(new GetPurchases("inapp", requestId++));
            if (!purchasesResult.Success)
                return null;

            // Takes the first state-0 purchase with this SKU.
            var purchase = purchasesResult.PurchasedItems.FirstOrDefault(p => p.PurchaseState == 0 && p.Sku == productId);
            if (purchase == null)
                return null;

            return GetReceipt(purchase);
        }

        private static string GetReceipt(Purchase purchase)
        {
            // Builds a JSON object with "data" set to the purchase's original JSON and "signature"
            // set to its signature.
            return (new JsonObject(new KeyValuePair<string, JsonValue>("data", purchase.OriginalJson), new KeyValuePair<string, JsonValue>("signature", purchase.Signature))).ToString();
        }

        /// <summary>
        /// BillingService requires this listener; its callbacks do nothing, so connection state is
        /// read from billingService.Connected.
        /// </summary>
        private class GooglePlayListener : IPlayListener
        {
            public void Connected()
            {
            }

            public void Disconnected()
            {
            }
        }
    }
}
