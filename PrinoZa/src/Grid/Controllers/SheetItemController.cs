/*
 * Binds either a plain two-line item or a sheet description to a sheet tile. It also offers a
 * separate details action through a corner element on the tile. A tap on the corner raises
 * DetailsSelected. The corner is shown only for sheets, and only if DetailsSelected already has a
 * subscriber when Bind runs. The corner handler is attached in Bind(UIElement) and removed in
 * Unbind(UIElement).
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Input.Touch;

using PrinoZa.Entities;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;

namespace PrinoZa.Grid.Controllers
{
    public class SheetItemController : SelectableController
    {
        /// <summary>
        /// One delegate instance is created and used for both adding and removing the corner tap
        /// handler.
        /// </summary>
        private GestureEventHandler DetailTap;
        public override Type ViewType
        {
            get
            {
                return typeof(SheetItem);
            }
        }

        public SheetItemController() 
        {
            DetailTap = new GestureEventHandler(Details_Tap);
        }

        #region Events
        public event EventHandler DetailsSelected;

        /// <summary>
        /// Raised only when there is a subscriber, and a corner tap with no subscriber is ignored.
        /// </summary>
        void Details_Tap(object sender, GestureEventArgs e)
        {
            if(DetailsSelected != null)
            {
                this.DetailsSelected(this, EventArgs.Empty);
            }
        }
        #endregion

        protected override void Bind()
        {
            var tileView = View as SheetItem;
            var twoLineModel = Model as TwoLineItemModel;
            var sheetDescription = Model as SheetDescription;

            if (tileView != null)
            {
                if (twoLineModel != null)
                {
                    tileView.TileIcon.ImageSprite = null;
                    tileView.TileIcon.IconSprite = twoLineModel.Icon;
                    tileView.TileIcon.IconColor = twoLineModel.IconColor;
                    tileView.TileIcon.FillColor = twoLineModel.BackgroundColor;

                    tileView.Line1 = twoLineModel.Line1;
                    tileView.Line2 = twoLineModel.Line2;
                    tileView.AuthorName = null;
                    // A two-line status tile shows no author, rating or details corner.
                    tileView.Rating = 0;

                    tileView.TapBehavior.Enabled = twoLineModel.TapEffect;
                    tileView.DetailsCorner.Visible = false;
                }
                else if (sheetDescription != null)
                {
                    // Album art comes from the song repository and is reached through the game
                    // cast to the PrinoZa type.
                    tileView.TileIcon.ImageSprite = (View.Game as PrinoZa).Menu.Repository.SongRepository.TryGetSheetAlbumArt(sheetDescription);
                    tileView.TileIcon.FillColor = ColorCollection.GetBackgroundColor(sheetDescription.Id.GetHashCode());
                    // The placeholder marks whether the sheet's song has any matching songs: a
                    // count above zero picks the playable placeholder.
                    tileView.TileIcon.IconSprite = new Sprite(tileView.Game.Content.Load<Texture2D>(sheetDescription.SongBase.MatchingSongs.Count > 0 ? "Menu/Common/SheetPlaceholderPlayable" : "Menu/Common/SheetPlaceholder"));
                    tileView.TileIcon.IconColor = Color.White;

                    tileView.Line1 = sheetDescription.SongBase.Title;
                    tileView.Line2 = sheetDescription.SongBase.Artist;
                    tileView.AuthorName = sheetDescription.AuthorName;
                    tileView.Rating = sheetDescription.Rating;

                    tileView.TapBehavior.Enabled = Selectable;
                    // Visibility is decided at Bind time, so a subscriber added later shows the
                    // corner only after the next Bind.
                    tileView.DetailsCorner.Visible = !(DetailsSelected == null);
                }
            }
        }

        /// <summary>
        /// The view must be a SheetItem, because the cast gives null otherwise and the subscription
        /// throws.
        /// </summary>
        protected override void Bind(UIElement view)
        {
            base.Bind(view);
            (view as SheetItem).DetailsCorner.Tap += DetailTap;
        }

        protected override void Unbind(UIElement view)
        {
            base.Unbind(view);
            (view as SheetItem).DetailsCorner.Tap -= DetailTap;
        }
    }
}
