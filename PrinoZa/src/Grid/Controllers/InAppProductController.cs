using DalviLia.Framework;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using System;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;
using PrinoZa;
using PrinoZa.MenuLayer;

namespace PrinoZa.Grid.Controllers
{
    public class InAppProductController : SelectableController
    {
        public override Type ViewType
        {
            get { return typeof(WideItem); }
        }

        protected override void Bind()
        {
            var itemView = View as WideItem;
            var inAppProduct = Model as InAppProductModel;

            if (itemView != null && inAppProduct != null)
            {
                // Each " coins" in the name, including the leading space, becomes
                // Menu.CoinCharacter. For example, "100 coins" becomes "100" followed by that
                // character.
                itemView.Line1 = inAppProduct.InAppProduct.Name.Replace(" coins", Menu.CoinCharacter);
                itemView.Line2 = inAppProduct.InAppProduct.FormattedPrice;
                // The description gets the same replacement, so the product text uses the coin
                // symbol everywhere.
                itemView.WideTileIcon.Text = inAppProduct.InAppProduct.Description.Replace(" coins", Menu.CoinCharacter);
                itemView.WideTileIcon.IconSprite = inAppProduct.Sprite;
                itemView.WideTileIcon.FillColor = inAppProduct.Color;
                itemView.TapBehavior.Enabled = inAppProduct.TapEffect;
            }
        }
    }
}
