/*
 * Binds a WideItem view to a ThreeLineItemModel. The model's icon, fill color and first
 * description go to the wide tile, its two lines go to the text, and its TapEffect sets tap
 * handling.
 */
using System;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;
using DalviLia.Framework.Forms;

namespace PrinoZa.Grid.Controllers
{
    public class WideItemController : SelectableController
    {
        /// <summary>
        /// Gets the type of the view.
        /// </summary>
        /// <value>The type of the view.</value>
        public override Type ViewType
        {
            get
            {
                return typeof(WideItem);
            }
        }

        /// <summary>
        /// Binds this instance.
        /// </summary>
        protected override void Bind()
        {
            WideItem wideItem = View as WideItem;
            ThreeLineItemModel model = Model as ThreeLineItemModel;
            // If either cast fails, the view keeps whatever it showed before; no other model type
            // is handled.
            if (wideItem != null && model != null)
            {
                wideItem.WideTileIcon.IconSprite = model.Icon;
                wideItem.WideTileIcon.FillColor = model.BackgroundColor;
                wideItem.WideTileIcon.Text = model.Description1;
                wideItem.Line1 = model.Line1;
                wideItem.Line2 = model.Line2;
                wideItem.TapBehavior.Enabled = model.TapEffect;
            }
        }
    }
}
