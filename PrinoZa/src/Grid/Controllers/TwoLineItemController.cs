/*
 * Shows a two-line model as a GridItem: icon, icon colour, fill, two text lines and the tap
 * setting. LoadMoreController reuses this binding.
 */
using DalviLia.Framework;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using System;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;

namespace PrinoZa.Grid.Controllers
{
    public class TwoLineItemController : SelectableController
    {
        public override Type ViewType
        {
            get { return typeof(GridItem); }
        }

        protected override void Bind()
        {
            var itemView = View as GridItem;
            var item = Model as TwoLineItemModel;

            if (itemView != null && item != null)
            {
                // ImageSprite is reset before the icon is set, so a recycled view does not keep an
                // image from a model it showed earlier.
                itemView.TileIcon.ImageSprite = null;
                itemView.TileIcon.IconSprite = item.Icon;
                itemView.TileIcon.IconColor = item.IconColor;
                itemView.TileIcon.FillColor = item.BackgroundColor;
                itemView.Line1 = item.Line1;
                itemView.Line2 = item.Line2;
                itemView.TapBehavior.Enabled = item.TapEffect;
            }
        }
    }
}
