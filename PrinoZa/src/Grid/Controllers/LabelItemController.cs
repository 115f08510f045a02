/*
 * Shows a three-line model as a LabelItem. Line1 and Line2 map directly, and Description1 becomes
 * the icon label, with the same icon and colour setup as the other tile items.
 */
using DalviLia.Framework;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using System;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;

namespace PrinoZa.Grid.Controllers
{
    public class LabelItemController : SelectableController
    {
        public override Type ViewType
        {
            get { return typeof(LabelItem); }
        }

        protected override void Bind()
        {
            var itemView = View as LabelItem;
            var item = Model as ThreeLineItemModel;

            if (itemView != null && item != null)
            {
                // The image sprite is cleared first so that only the model's icon, tinted with
                // IconColor, appears on a reused tile.
                itemView.TileIcon.ImageSprite = null;
                itemView.TileIcon.IconSprite = item.Icon;
                itemView.TileIcon.IconColor = item.IconColor;
                itemView.TileIcon.FillColor = item.BackgroundColor;
                itemView.Line1 = item.Line1;
                itemView.Line2 = item.Line2;
                itemView.IconLabel = item.Description1;
                itemView.TapBehavior.Enabled = item.TapEffect;
            }
        }
    }
}
