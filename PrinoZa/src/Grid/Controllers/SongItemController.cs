/*
 * Fills a GridItem view from whichever model it is bound to. A TwoLineItemModel supplies the icon,
 * colors, both text lines and the tap flag directly. A SongBase instead gets its title and artist
 * as the lines, plus either its thumbnail or a placeholder tile with a hash-derived color. Any
 * other model, or a view that is not a GridItem, leaves the view unchanged.
 */
using System;
using Microsoft.Xna.Framework;
using PrinoZa.Entities;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

namespace PrinoZa.Grid.Controllers
{
    public class SongItemController : SelectableController
    {
        /// <summary>
        /// Gets the type of the view.
        /// </summary>
        /// <value>The type of the view.</value>
        public override Type ViewType
        {
            get
            {
                return typeof(GridItem);
            }
        }

        /// <summary>
        /// Binds this instance.
        /// </summary>
        protected override void Bind()
        {
            // All three casts use as, so a mismatch gives null instead of throwing.
            // TwoLineItemModel is tested before SongBase, so only one branch runs.
            GridItem item = View as GridItem;
            TwoLineItemModel model = Model as TwoLineItemModel;
            SongBase song = Model as SongBase;
            if (item != null)
            {
                if (model != null)
                {
                    // Resetting the image sprite matters here: without it, a thumbnail set by an
                    // earlier song binding of this same view would stay in place.
                    item.TileIcon.ImageSprite = null;
                    item.TileIcon.IconSprite = model.Icon;
                    item.TileIcon.FillColor = model.BackgroundColor;
                    item.TileIcon.IconColor  = model.IconColor;
                    item.Line1 = model.Line1;
                    item.Line2 = model.Line2;
                    // Tap feedback follows the model's own TapEffect flag, while the song branch
                    // below uses the controller's Selectable.
                    item.TapBehavior.Enabled = model.TapEffect;
                }
                else if (song != null)
                {
                    // A SongDescription can carry a thumbnail and an album. Any other SongBase
                    // falls through to the Id-based placeholder below.
                    SongDescription songDescription = Model as SongDescription;
                    if (songDescription != null)
                    {
                        if (songDescription.Thumbnail != null)
                        {
                            item.TileIcon.ImageSprite = songDescription.Thumbnail;
                        }
                        else
                        {
                            item.TileIcon.ImageSprite = null;
                            // The color comes from the album's hash, so within one run two songs
                            // with the same Album string get the same tile color.
                            item.TileIcon.FillColor = ColorCollection.GetBackgroundColor(songDescription.Album.GetHashCode());
                            // Each binding wraps the placeholder texture in a new Sprite.
                            item.TileIcon.IconSprite = new Sprite(item.Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/Common/AlbumArtPlaceholder"));
                            item.TileIcon.IconColor = Color.White;
                        }
                    }
                    else
                    {
                        item.TileIcon.ImageSprite = null;
                        // With no album available, the song Id's hash picks the color, so the
                        // color is stable per song rather than per album.
                        item.TileIcon.FillColor = ColorCollection.GetBackgroundColor(song.Id.GetHashCode());
                        item.TileIcon.IconSprite = new Sprite(item.Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/Common/AlbumArtPlaceholder"));
                        item.TileIcon.IconColor = Color.White;
                    }
                    item.Line1 = song.Title;
                    item.Line2 = song.Artist;
                    // Song tiles take their tap state from the controller's Selectable, not from
                    // any model flag.
                    item.TapBehavior.Enabled = Selectable;
                }
            }
        }
    }
}
