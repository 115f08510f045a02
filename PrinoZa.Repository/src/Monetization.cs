/*
 * Keeps the player's coin balance, daily-bonus time, referral state, purchase settings and in-app
 * product records, and saves them to a local file. The constructor loads the saved state or falls
 * back to defaults. A purchase asks IAPManager for a receipt, has the repository fulfil the
 * product, turns consumables into coins and then reports fulfilment to the store. Changes to
 * coins, bonus time, settings, referral flag and the product table raise the single
 * PropertyChanged event with empty arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PrinoZa.Entities;
using PrinoZa.Entities.Save;
using PrinoZa.WebServices;
using DalviLia.Framework.Collections.Generic;
using DalviLia.Framework.Forms;
using DalviLia.Framework.IO;
using DalviLia.Framework.Store;
using DalviLia.Framework.Storage;

namespace PrinoZa.Repository
{
	public class Monetization : INotifyPropertyChanged
	{
		/// <summary>
		/// Local storage file that Load reads and Save overwrites.
		/// </summary>
		private const string FileName = "monetization.sad";
		
		private int coins;
		private DateTime lastBonusTime;
		private PurchaseSettings settings;

		/// <summary>
		/// Keyed by ProductId, so AddProduct replaces any earlier record with the same id.
		/// </summary>
		private Dictionary<string, InAppProduct> products;

		private bool referred;

		public SortedCollection<Guid> BoughtSheets { get; set; }

		public int Coins
		{
			get
			{
				return coins;
			}
			internal set
			{
				if (coins != value)
				{
					coins = value;
					if (PropertyChanged != null)
						PropertyChanged(this, EventArgs.Empty);
				}
			}
		}
		public DateTime LastBonusTime
		{
			get
			{
				return lastBonusTime;
			}
			set
			{
				if (lastBonusTime != value)
				{
					lastBonusTime = value;
					if (PropertyChanged != null)
						PropertyChanged(this, EventArgs.Empty);
				}
			}
		}
		public bool CheckedIn { get; internal set; }
		public PurchaseSettings Settings
		{
			get
			{
				return settings;
			}
			internal set
			{
				if (settings != value)
				{
					settings = value;
					if (PropertyChanged != null)
						PropertyChanged(this, EventArgs.Empty);
				}
			}
		}

		public string ReferralCode { get; set; }
		public bool Referred
		{
			get
			{
				return referred;
			}
			set
			{
				if (referred != value)
				{
					referred = value;

					if (PropertyChanged != null)
						PropertyChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Due time is one day after the last bonus, minus now. For example, a last bonus at 08:00
		/// UTC checked at 20:00 UTC the same day leaves 12 hours. A LastBonusTime that was never
		/// set stays at DateTime.MinValue, so the result is far negative.
		/// </summary>
		public TimeSpan NextBonusTime
		{
			get
			{
				return LastBonusTime.AddDays(1).Subtract(DateTime.UtcNow);
			}
		}

		public bool DailyBonusReady
		{
			get
			{
				// Only strictly negative counts, so at exactly 24 hours the bonus is not yet
				// ready.
				return NextBonusTime.Ticks < 0;
			}
		}

		public int ProductsCount { get { return products.Count; } }

		public CloudRepository Repository { get; private set; }

		public event EventHandler PropertyChanged;

		/// <summary>
		/// BoughtSheets is created after loading, so it starts empty on every construction. If Load
		/// throws partway through, New resets products, settings and coins, but any fields Load had
		/// already assigned keep their loaded values.
		/// </summary>
		public Monetization(CloudRepository repository)
		{
			Repository = repository;
			if (!Load())
				New();
			BoughtSheets = new SortedCollection<Guid>();
		}

		/// <summary>
		/// Keeps only products that are purchased but not yet fulfilled, which are the ones still
		/// waiting for fulfilment. Keys are collected first because removing entries while
		/// enumerating a Dictionary throws.
		/// </summary>
		public void MaintainProducts()
		{
			List<string> removable = new List<string>();

			foreach (var product in products)
				if(product.Value.Fulfilled || !product.Value.Purchased)
					removable.Add(product.Key);

			foreach (var toRemove in removable)
				products.Remove(toRemove);
		}

		/// <summary>
		/// Needs both flags. RewardConsumable clears both flags, so a consumable never reads as
		/// purchased here.
		/// </summary>
		public bool IsProductPurchased(string productId)
		{
			InAppProduct product;

			return 
				products.TryGetValue(productId, out product) && 
				product.Purchased && product.Fulfilled;
		}

		public void AddProduct(InAppProduct product)
		{
			products[product.ProductId] = product;

			if (PropertyChanged != null)
				PropertyChanged(this, EventArgs.Empty);
		}

		public bool TryGetProduct(string productId, out InAppProduct product)
		{
			return products.TryGetValue(productId, out product);
		}

		/// <summary>
		/// The coin amount comes from the product id. "coins500" or "Coins500" becomes Substring(5)
		/// "500", which adds 500 coins. Clearing both flags lets the item be bought again, and the
		/// next MaintainProducts call drops it. Any other consumable id throws OutOfDateException.
		/// </summary>
		private void RewardConsumable(InAppProduct product)
		{
			int coinsToAdd;
			if (product.ProductType == InAppProductType.Consumable &&
				product.ProductId.StartsWith("coins", StringComparison.OrdinalIgnoreCase) &&
				int.TryParse(product.ProductId.Substring(5, product.ProductId.Length - 5), out coinsToAdd))
			{
				Coins += coinsToAdd;

				product.Purchased = false;
				product.Fulfilled = false;

				if (PropertyChanged != null)
					PropertyChanged(this, EventArgs.Empty);
			}
			else
			{
				throw new OutOfDateException();
			}
		}

		/// <summary>
		/// The daily amount doubles only when "doubler" is both purchased and fulfilled. Any id not
		/// matched here throws.
		/// </summary>
		public void RewardBonus(string productId)
		{
			switch (productId)
			{
				case "dailylogin": 
					if (IsProductPurchased("doubler"))
						Coins += Settings.DailyBonus * 2;
					else
						Coins += Settings.DailyBonus;
					return;
				case "facebooklike":
					Coins += Settings.FacebookBonus;
					return;
				case "twitterfollow":
					Coins += Settings.TwitterBonus; 
					return;
			}
			
			throw new ArgumentOutOfRangeException("productId");
		}

		/// <summary>
		/// A null receipt means the store gave no purchase, and the method returns false without
		/// fulfilling anything.
		/// </summary>
		public async Task<bool> BuyProduct(InAppProduct product)
		{
			Repository.ProgressCallback("Connecting...", 0, false);

			product.Receipt = await IAPManager.PurchaseProduct(product.ProductId);

			// If we weren't successful in getting the product or
			// there is no ongoing transaction. We can stop.
			if(product.Receipt != null)
				await CompleteBuy(product);

			Repository.FinishedCallback(null);
			
			return product.Receipt != null;
		}

		/// <summary>
		/// The product is stored before the success check, so a failed fulfilment still leaves a
		/// purchased, unfulfilled record. MaintainProducts keeps that record and TryFulfillProduct
		/// can retry it. The store hears about fulfilment only after any coins are added.
		/// </summary>
		private async Task CompleteBuy(InAppProduct product)
		{
			bool success;

			product.Purchased = true;
			success = await Repository.TryFulfillAsync(product);

			AddProduct(product);

			if (!success)
				throw new FulfillmentFailedException();
			
			if (product.ProductType == InAppProductType.Consumable)
				RewardConsumable(product);

			IAPManager.ReportFullfilment(product.ProductId);
		}

		/// <summary>
		/// The &amp;&amp; short-circuits, so an unpurchased product never reaches the repository
		/// and returns false. The product is recorded whether or not it succeeds.
		/// </summary>
		public async Task<bool> TryFulfillProduct(InAppProduct product)
		{
			bool success;

			success = product.Purchased && await Repository.TryFulfillAsync(product);

			if (success)
			{
				if (product.ProductType == InAppProductType.Consumable)
					RewardConsumable(product);

				IAPManager.ReportFullfilment(product.ProductId);
			}

			AddProduct(product);

			return success;
		}

		/// <summary>
		/// Returns how many purchases were completed. Throws ConnectionFailedException when the
		/// purchased list is null or nothing was fulfilled, and NoPurchasesException when the list
		/// is empty.
		/// </summary>
		public async Task<int> RestorePurchases()
		{
			List<string> purchased;
			// This local list holds the store catalogue and hides the products field inside this
			// method.
			List<InAppProduct> products;

			Repository.ProgressCallback("Connecting...", 0, false);

			await Repository.CheckIn();

			purchased = await IAPManager.GetPurchasedProducts();
			if (purchased == null)
			{
				Repository.FinishedCallback(null);
				throw new ConnectionFailedException();
			}
			if (purchased.Count == 0)
			{
				Repository.FinishedCallback(null);
				throw new NoPurchasesException();
			}

			products = await IAPManager.GetProducts();

			int fulfilled = 0;

			foreach (var productId in purchased)
			{
				InAppProduct local = products.FirstOrDefault(prod => prod.ProductId == productId);

				if (local == null)
					continue;

				local.Receipt = await IAPManager.GetReceipt(productId);

				if (local.Receipt == null)
					continue;
				
				// Errors are swallowed per product so one failure doesn't stop the rest from being
				// restored.
				try
				{
					await CompleteBuy(local);
					fulfilled++;
				}
				catch (Exception)
				{
					
				}
			}

			Repository.FinishedCallback(null);

			if (fulfilled == 0)
				throw new ConnectionFailedException();
			return fulfilled;
		}

		/// <summary>
		/// StartingCoins is read from the freshly created settings, so Settings must be set before
		/// Coins.
		/// </summary>
		public void New()
		{
			products = new Dictionary<string, InAppProduct>();
			Settings = new PurchaseSettings();
			Coins = Settings.StartingCoins;
		}

		/// <summary>
		/// Any failure returns false. That includes a missing file, or a box that isn't a
		/// MonetizationBox, where the "as" gives null and the next line throws.
		/// </summary>
		public bool Load()
		{
			try
			{
				MonetizationBox box;
				using (Stream stream = Storage.GetStorage(StorageType.Local).OpenFile(FileName))
					box = Box.ReadBox(stream) as MonetizationBox;

				Coins = box.Coins;
				LastBonusTime = box.LastBonusTime;
				ReferralCode = box.ReferralCode;
				Referred = box.Referred;
				Settings = PurchaseSettings.Load(box.SelectSingleBox("mset"));

				products = new Dictionary<string, InAppProduct>();

				foreach (var productBox in box.SelectBoxes("prod"))
				{
					InAppProduct product = InAppProduct.Load(productBox);
					products.Add(product.ProductId, product);
				}

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Product records whose Save returns null are left out of the file.
		/// </summary>
		public void Save()
		{
			var box = new MonetizationBox();
			box.Coins = Coins;
			box.LastBonusTime = LastBonusTime;
			box.ReferralCode = ReferralCode;
			box.Referred = Referred;
			box.SubBoxes.Add(Settings.Save());

			foreach (var product in products.Values)
			{
				var productBox = product.Save();
				if (productBox != null)
					box.SubBoxes.Add(productBox);
			}

			using (Stream stream = Storage.GetStorage(StorageType.Local).CreateFile(FileName))
			{
				box.WriteBox(stream);
			}
		}

		/// <summary>
		/// Free sheets, owners of "fanpack", sheets already bought and the user's own sheets cost
		/// 0. Team sheets use the premium cost, and everything else uses the normal cost.
		/// </summary>
		public int GetSheetPrice(SheetDescription sheetDescription)
		{
			if (sheetDescription.Free || IsProductPurchased("fanpack") || 
			    BoughtSheets.Contains(sheetDescription.Id) || 
			    sheetDescription.AuthorName == Repository.User.Name)
				return 0;

			if (sheetDescription.AuthorName == "PrinoZa Team")
				return Settings.PremiumSheetCost;

			return Settings.NormalSheetCost;
		}

		/// <summary>
		/// The price is read before the sheet is added to BoughtSheets, so a repeat purchase costs
		/// 0 and deducts nothing.
		/// </summary>
		internal void BuySheet(SheetDescription sheetDescription)
		{
			int cost = GetSheetPrice(sheetDescription);
			Coins -= cost;

			if (!BoughtSheets.Contains(sheetDescription.Id))
				BoughtSheets.Add(sheetDescription.Id);
		}
	}

	/// <summary>
	/// Thrown by RewardConsumable when a consumable's id has no coin amount it can read.
	/// </summary>
	public class OutOfDateException : Exception
	{

	}

	public class FulfillmentFailedException : Exception
	{

	}

	public class ConnectionFailedException : Exception
	{
		
	}

	public class NoPurchasesException : Exception
	{

	}
}
