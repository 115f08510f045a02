/*
 * Copies a four-line item model onto a sheet detail rating tile, if both types match.
 */
using System;

using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Input.Touch;

using PrinoZa.Entities;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;

namespace PrinoZa.Grid.Controllers
{
    public class SheetDetailRatingItemController : SelectableController
    {
        public override Type ViewType
        {
            get
            {
                return typeof(SheetDetailRatingItem);
            }
        }

        protected override void Bind()
        {
            var detailView = View as SheetDetailRatingItem;
            var itemModel = Model as FourLineItemModel;

            if (detailView != null && itemModel != null)
            {
                
                detailView.TileIcon.ImageSprite = null;
                // IconColor is not set here, so the view keeps whatever icon colour it already
                // has.
                detailView.TileIcon.IconSprite = itemModel.Icon;
                detailView.TileIcon.FillColor = itemModel.BackgroundColor;

                detailView.Line1 = itemModel.Line1;
                detailView.Line2 = itemModel.Line2;

                // The two description lines become the icon label and the rating label.
                detailView.IconLabel = itemModel.Description1;
                detailView.RatingLabel = itemModel.Description2;
                // The model's background colour is used for both the tile fill and the rating
                // colour.
                detailView.RatingColor = itemModel.BackgroundColor;

                detailView.TapBehavior.Enabled = itemModel.TapEffect;
            }
        }
    }
}
