/*
 * Holds one store product for display and local saving, and orders products for listing. Load and
 * Save convert to and from InAppProductBox, mapping ProductType to the box's Consumable flag.
 * CompareTo puts durables before consumables and compares ids numerically from their first
 * differing digit.
 */
using System;

using DalviLia.Framework.IO;

namespace DalviLia.Framework.Store
{
	public class InAppProduct : IComparable
	{
		public string ProductId { get; private set; }
		public string Name { get; private set; }
		public string Description { get; private set; }
		public string FormattedPrice { get; private set; }
		public string Receipt { get; set; }
		public InAppProductType ProductType { get; private set; }
		public bool Purchased { get; set; }
		public bool Fulfilled { get; set; }
 
		public InAppProduct(string productId, string name, string description, string formattedPrice, InAppProductType productType)
		{
			this.ProductId = productId;
			this.Name = name;
			this.Description = description;
			this.FormattedPrice = formattedPrice;
			this.ProductType = productType;
		}

        public static InAppProduct Load(Box box)
        {
            InAppProductBox iapBox = box as InAppProductBox;

            // Loaded products get an empty price because formatted prices are not saved.
            return new InAppProduct(iapBox.ProductId, iapBox.Name, iapBox.Description, "", iapBox.Consumable ? InAppProductType.Consumable : InAppProductType.Durable)
            {
                Receipt = iapBox.Receipt,
                Purchased = iapBox.Purchased,
                Fulfilled = iapBox.Fulfilled
            };
        }

        public Box Save()
        {
            return new InAppProductBox()
            {
                Consumable = ProductType == InAppProductType.Consumable,
                Description = Description,
                Fulfilled = Fulfilled,
                Name = Name,
                ProductId = ProductId,
                Receipt = Receipt,
                Purchased = Purchased
            };
        }

        public int CompareTo(object obj)
        {
            InAppProduct product = obj as InAppProduct;

            // Null or non-product objects sort before this one.
            if (product == null)
                return 1;

            if (ProductType == InAppProductType.Durable && product.ProductType == InAppProductType.Consumable)
                return -1;

            if (ProductType == InAppProductType.Consumable && product.ProductType == InAppProductType.Durable)
                return 1;

            // Ids are compared case-insensitively up to their first difference. If both characters
            // there are digits, the rest of each id is parsed as a number, so "coins5" sorts
            // before "coins10" (5 < 10), while an ordinal compare would put "coins10" first. A
            // difference at index 0, or one id being a prefix of the other, falls through to
            // ProductId.CompareTo.
            int diffIndex = GetFirstDifferenceIndex(ProductId, product.ProductId);
            if (diffIndex > 0 && Char.IsDigit(ProductId[diffIndex]) && Char.IsDigit(product.ProductId[diffIndex]))
                return Int32.Parse(ProductId.Substring(diffIndex)).CompareTo(Int32.Parse(product.ProductId.Substring(diffIndex)));

            return ProductId.CompareTo(product.ProductId);
        }

        /// <summary>
        /// Returns the first index where the lowercased strings differ within the shorter length,
        /// or -1 if the shorter string is a prefix of the longer.
        /// </summary>
        private int GetFirstDifferenceIndex(string a, string b)
        {
            string longest = (b.Length > a.Length ? b : a).ToLower();
            string shortest = (b.Length > a.Length ? a : b).ToLower();
            for (int i = 0; i < shortest.Length; i++)
                if (shortest[i] != longest[i])
                    return i;

            return -1;
        }
	}
}
