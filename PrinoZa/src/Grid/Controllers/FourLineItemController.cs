/*
 * Shows a four-line model as a DetailItem. Bind copies the icon, fill, two lines, two descriptions
 * and tap setting, and skips the binding when either cast fails.
 */
using DalviLia.Framework;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using System;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;

namespace PrinoZa.Grid.Controllers
{
    public class FourLineItemController  : SelectableController
    {
        public override Type ViewType
        {
            get { return typeof(DetailItem); }
        }

        protected override void Bind()
        {
            var itemView = View as DetailItem;
            var item = Model as FourLineItemModel;

            if (itemView != null && item != null)
            {
                // Clearing ImageSprite leaves only the icon sprite on the tile, so an image from
                // an earlier model does not remain when a reused view is bound again.
                itemView.TileIcon.ImageSprite = null;
                itemView.TileIcon.IconSprite = item.Icon;
                itemView.TileIcon.FillColor = item.BackgroundColor;
                itemView.Line1 = item.Line1;
                itemView.Line2 = item.Line2;
                itemView.Description1 = item.Description1;
                itemView.Description2 = item.Description2;
                itemView.TapBehavior.Enabled = item.TapEffect;
            }
        }
    }
}
