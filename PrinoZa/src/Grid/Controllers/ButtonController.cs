/*
 * Shows a one-line model as a ButtonItem. Bind copies the model's fill, label, icon, icon colour
 * and tap setting onto the view, and does nothing unless both casts succeed.
 */
using DalviLia.Framework;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using System;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;

namespace PrinoZa.Grid.Controllers
{
    public class ButtonController : SelectableController
    {
        public override Type ViewType
        {
            get { return typeof(ButtonItem); }
        }

        protected override void Bind()
        {
            var itemView = View as ButtonItem;
            var item = Model as OneLineItemModel;

            if (itemView != null && item != null)
            {
                itemView.FillColor = item.BackgroundColor;
                itemView.Label = item.Line1;
                itemView.IconSprite = item.Icon;
                itemView.IconColor = item.IconColor;
                // The label takes the model's icon colour, so the icon and text are always drawn
                // in the same colour.
                itemView.LabelColor = item.IconColor;
                itemView.TapBehavior.Enabled = item.TapEffect;
            }
        }
    }
}
