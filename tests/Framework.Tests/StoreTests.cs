/*
 * Checks the in-app store. A product saved as a box loads back with its receipt and flags but
 * without its price. Purchases through IAPManager produce a receipt only when the test billing
 * service approves them. An owned product returns the same receipt again, and reporting fulfilment
 * consumes it. The billing flag is static and is reset in a finally block, so a failed assertion
 * cannot leave purchases approved.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using DalviLia.Framework.IO;
using DalviLia.Framework.Store;
using Google.Play.Billing;
using Xunit;

namespace Framework.Tests
{
    public class StoreTests
    {
        [Fact]
        public void ProductSurvivesSaveAndLoadWithItsReceipt()
        {
            // This test registers the product type itself, so ReadBox can build the box whatever
            // the test order.
            Box.RegisterType("prod".ToUInt32(), typeof(InAppProductBox));
            var product = new InAppProduct("doubler", "Coin doubler", "Doubles coins", "$1.99", InAppProductType.Durable) { Receipt = "{\"data\":\"x\"}", Purchased = true, Fulfilled = true };

            var stream = new MemoryStream();
            product.Save().WriteBox(stream);
            stream.Position = 0;
            // Save turns the product into a box, and Load builds a product back from the box it
            // reads.
            var loaded = InAppProduct.Load(Box.ReadBox(stream));

            Assert.Equal("doubler", loaded.ProductId);
            Assert.Equal("Coin doubler", loaded.Name);
            Assert.Equal("Doubles coins", loaded.Description);
            Assert.Equal(InAppProductType.Durable, loaded.ProductType);
            Assert.Equal("{\"data\":\"x\"}", loaded.Receipt);
            Assert.True(loaded.Purchased);
            Assert.True(loaded.Fulfilled);
            // The price is not saved.
            Assert.Equal("", loaded.FormattedPrice);
        }

        [Fact]
        public async Task PurchaseGivesAReceiptOnlyWhenTheStoreSellsAndConsumablesAreConsumed()
        {
            // The store does not sell the social bonus.
            IAPManager.SetProducts(new Dictionary<string, InAppProductType> { { "coins100", InAppProductType.Consumable }, { "facebooklike", InAppProductType.Durable } }, "PrinoZa");

            var products = await IAPManager.GetProducts();
            Assert.Equal("100 coins", Assert.Single(products).Name);

            // The user does not pay.
            Assert.Null(await IAPManager.PurchaseProduct("coins100"));
            Assert.Empty(await IAPManager.GetPurchasedProducts());

            BillingService.ApprovePurchases = true;
            try
            {
                string receipt = await IAPManager.PurchaseProduct("coins100");
                using (var json = JsonDocument.Parse(receipt))
                {
                    // The receipt is JSON whose data mentions the product and whose signature is
                    // empty.
                    Assert.Contains("coins100", json.RootElement.GetProperty("data").GetString());
                    Assert.Equal("", json.RootElement.GetProperty("signature").GetString());
                }
                // The purchase now counts as owned.
                Assert.Equal(new[] { "coins100" }, await IAPManager.GetPurchasedProducts());
                // Buying an owned item answers with the existing receipt.
                Assert.Equal(receipt, await IAPManager.PurchaseProduct("coins100"));

                // Reporting fulfilment consumes the consumable, so it is no longer listed as
                // purchased.
                IAPManager.ReportFullfilment("coins100");
                Assert.Empty(await IAPManager.GetPurchasedProducts());
            }
            finally
            {
                BillingService.ApprovePurchases = false;
            }
        }
    }
}
