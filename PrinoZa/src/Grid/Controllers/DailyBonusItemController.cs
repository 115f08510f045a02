/*
 * Extends the four-line item binding with an Active flag for a DailyBonusItem. The base Bind fills
 * the shared fields first, then only the flag is set here.
 */
using DalviLia.Framework;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using System;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;


namespace PrinoZa.Grid.Controllers
{
    public class DailyBonusItemController : FourLineItemController 
    {
        public override Type ViewType
        {
            get { return typeof(DailyBonusItem); }
        }

        protected override void Bind()
        {
            base.Bind();

            var itemView = View as DailyBonusItem;
            var item = Model as DailyBonusItemModel;

            if (itemView != null)
            {
                // The flag is false whenever the model is not a DailyBonusItemModel, so a plain
                // four-line model shows as inactive.
                itemView.Active = item != null && item.Active;
            }
        }
    }
}
