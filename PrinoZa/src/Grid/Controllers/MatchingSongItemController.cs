/*
 * Fills a detail tile from whichever of three model kinds it is handed: a plain two-line item, a
 * local matching song, or a store song. Bind tries the model types in a fixed order and copies
 * icon, text and tap state into the view. For store songs without album art it starts a background
 * download that stores a sprite on the song itself, so the art shows up on a later Bind. Until art
 * exists, a placeholder icon is drawn over a fill colour picked from a hash code.
 */
using System;
using System.IO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Input.Touch;
using DalviLia.Framework.Threading;
using DalviLia.Framework.Web;

using PrinoZa.Entities;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;

namespace PrinoZa.Grid.Controllers
{
    public class MatchingSongItemController : SelectableController
    {
        public override Type ViewType
        {
            get
            {
                return typeof(DetailItem);
            }
        }

        /// <summary>
        /// Each branch sets every view property it touches, including nulls, so nothing from a
        /// previously bound model is left on a reused view.
        /// </summary>
        protected override void Bind()
        {
            var detailView = View as DetailItem;
            var twoLineModel = Model as TwoLineItemModel;
            var matchingSongModel = Model as MatchingSongModel;
            var storeSong = Model as StoreSong;

            if (detailView != null)
            {
                if (twoLineModel != null)
                {
                    // The image sprite is cleared so the tile shows the model's icon on its fill
                    // colour.
                    detailView.TileIcon.ImageSprite = null;
                    detailView.TileIcon.IconSprite = twoLineModel.Icon;
                    detailView.TileIcon.IconColor = twoLineModel.IconColor;
                    detailView.TileIcon.FillColor = twoLineModel.BackgroundColor;
                    detailView.Line1 = twoLineModel.Line1;
                    detailView.Line2 = twoLineModel.Line2;
                    detailView.Description1 = null;
                    detailView.Description2 = null;
                    detailView.TapBehavior.Enabled = twoLineModel.TapEffect;
                }
                else if (matchingSongModel != null)
                {
                    if (matchingSongModel.SongDescription.Thumbnail != null)
                    {
                        detailView.TileIcon.ImageSprite = matchingSongModel.SongDescription.Thumbnail;
                    }
                    else
                    {
                        detailView.TileIcon.ImageSprite = null;
                        // Without a thumbnail, the fill colour is picked from the album string's
                        // hash code.
                        detailView.TileIcon.FillColor = ColorCollection.GetBackgroundColor(matchingSongModel.SongDescription.Album.GetHashCode());
                        detailView.TileIcon.IconSprite = new Sprite(detailView.Game.Content.Load<Texture2D>("Menu/Common/AlbumArtPlaceholder"));
                        detailView.TileIcon.IconColor = Color.White;
                    }

                    detailView.Line1 = matchingSongModel.SongDescription.Title;
                    detailView.Line2 = matchingSongModel.SongDescription.Artist;
                    // The match value is scaled and truncated, not rounded: 0.876 becomes 87.6,
                    // then 87, shown as "87% match".
                    detailView.Description1 = ((int)(matchingSongModel.MatchValue * 100)) + "% match";
                    detailView.Description2 = null;
                    // Tapping depends on the controller's Selectable state, not on the model.
                    detailView.TapBehavior.Enabled = Selectable;
                }
                else if (storeSong != null)
                {
                    if (storeSong.AlbumArt != null)
                    {
                        detailView.TileIcon.ImageSprite = storeSong.AlbumArt;
                    }
                    else
                    {
                        // Starts the download without waiting. The placeholder below is shown for
                        // this Bind, and the fetched art appears only when Bind runs again.
                        LoadStoreAlbumArt(storeSong);

                        detailView.TileIcon.ImageSprite = null;
                        // The fill colour comes from the store song id's hash code.
                        detailView.TileIcon.FillColor = ColorCollection.GetBackgroundColor(storeSong.Id.GetHashCode());
                        detailView.TileIcon.IconSprite = new Sprite(detailView.Game.Content.Load<Texture2D>("Menu/Common/AlbumArtPlaceholder"));
                        detailView.TileIcon.IconColor = Color.White;
                    }

                    detailView.Line1 = storeSong.Title;
                    detailView.Line2 = storeSong.Artist;
                    detailView.Description1 = ((int)(storeSong.MatchValue * 100)) + "% match";
                    detailView.Description2 = null;
                    detailView.TapBehavior.Enabled = Selectable;
                }
            }
        }

        /// <summary>
        /// Runs the download through the Dispatcher and writes the result to storeSong.AlbumArt,
        /// not to the view. Any exception from the download or texture creation is caught and
        /// discarded, leaving AlbumArt null.
        /// </summary>
        private void LoadStoreAlbumArt(StoreSong storeSong)
        {
            Dispatcher.RunAsync(async () =>
            {
                try
                {
                    using (var imageStream = new MemoryStream())
                    {
                        await Download.ToStream(storeSong.ImageUrl, imageStream);

                        // Writing the download leaves the stream position at its end, so it is
                        // rewound before the texture reads it.
                        imageStream.Seek(0, SeekOrigin.Begin);
                        storeSong.AlbumArt = new Sprite(Texture2D.FromStream(Album.GraphicsDevice, imageStream));
                    }
                }
                catch
                {
                }
            });
        }
    }
}
