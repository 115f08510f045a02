/*
 * Album whose details come from a saved box and whose art is downloaded over the web through a
 * resizing image proxy, not read from the device media library. Load(Box) and Save turn the album
 * and its FeaturedSong entries into boxes and back, while the instance Load fetches the art.
 * Reload, which the base constructor ties to graphics device resets, runs that fetch again on a
 * worker task. Thumbnail is set through the base setter, so each song's thumbnail follows the
 * album's.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.Save;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.IO;
using DalviLia.Framework.Web;
using Debug = System.Diagnostics.Debug;

namespace PrinoZa.Entities
{
    public class FeaturedAlbum : Album
    {
        #region Public Properties

        /// <summary>
        /// The image proxy that resizes pictures; PRINOZA_IMAGE_PROXY_URL overrides it.
        /// </summary>
        public static readonly string ImageProxyUrl = Environment.GetEnvironmentVariable("PRINOZA_IMAGE_PROXY_URL") ?? "http://images1-focus-opensocial.googleusercontent.com/gadgets/proxy/";

        public Guid Id { get; set; }
        public string AlbumArtUrl { get; set; }

        /// <summary>
        /// Builds the proxy request from ImageProxyUrl, asking for an image AlbumArtWidth pixels
        /// wide and passing AlbumArtUrl escaped so that its own query characters stay inside one
        /// parameter; Load checks AlbumArtUrl for null before this is read.
        /// </summary>
        public string AlbumArtResizedUrl
        {
            //From documentation this url stops being fetchable on the 1st of August 2013
            get { return string.Format(ImageProxyUrl + "?container=focus&resize_w={0}&refresh=31536000&url={1}", AlbumArtWidth, Uri.EscapeDataString(AlbumArtUrl)); }
        }

        public List<FeaturedSong> FeaturedSongs { get; set; }

        public Guid RowKey
        {
            get { return this.Id; }
            set { this.Id = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method allows an artist's album art to be updated manually.  
        /// Although nothing is stoping someone from changing the album image before download.
        /// </summary>
        public async void Load()
        {
            // Does nothing without a device to create textures on or without an art URL. The
            // method is async void, so callers cannot await it, and errors surface only through
            // the catch below.
            if (GraphicsDevice != null && AlbumArtUrl != null)
            {
                try
                {
                    using (MemoryStream image = new MemoryStream())
                    {
                        await Download.ToStream(this.AlbumArtResizedUrl, image, System.Threading.CancellationToken.None, null);
                        // Rewinds because the download leaves the stream positioned at its end,
                        // and the texture must be read from the first byte.
                        image.Seek(0, SeekOrigin.Begin);
                        if (this.Thumbnail == null)
                        {
                            Texture2D texture = Texture2D.FromStream(GraphicsDevice, image);
                            // Crops the downloaded image to the AlbumArtWidth:AlbumArtHeight
                            // aspect ratio; FillRectangle holds the arithmetic.
                            this.Thumbnail = new Sprite(texture, FillRectangle.Get(AlbumArtWidth, AlbumArtHeight, texture.Width, texture.Height));
                            image.Dispose();
                        }
                        else
                        {
                            // An existing sprite is refilled from the stream instead of being
                            // replaced, so ThumbnailChanged is not raised and the songs keep the
                            // same sprite object.
                            this.Thumbnail.Reload(image);
                        }
                    }
                }
                catch (Exception)
                {
                    // A failed download or decode clears the thumbnail. If one was set, the base
                    // setter's event then clears every song's thumbnail as well.
                    this.Thumbnail = null;
                }
            }
        }

        public override void Reload()
        {
            // Runs Load on a thread-pool task; because Load is async void, the task finishes when
            // Load reaches its first await, not when the art arrives.
            Task.Run(() =>
            {
                this.Load();
            });
        }

        /// <summary>
        /// Expects a FeaturedAlbumBox, and each "ftso" sub-box becomes a FeaturedSong in Songs. No
        /// art is fetched here, so the instance Load must run before a thumbnail exists.
        /// </summary>
        public static FeaturedAlbum Load(Box box)
        {
            FeaturedAlbumBox albumBox = box as FeaturedAlbumBox;
            FeaturedAlbum album = new FeaturedAlbum
            {
                Id = albumBox.Id,
                AlbumArtUrl = albumBox.AlbumArtUrl,
                Artist = albumBox.Artist,
                Name = albumBox.Name
            };

            foreach (Box songBox in albumBox.SelectBoxes("ftso"))
            {
                album.Songs.Add(FeaturedSong.LoadFeatured(songBox));
            }

            return album;
        }

        public Box Save()
        {
            FeaturedAlbumBox albumBox = new FeaturedAlbumBox
            {
                Id = this.Id,
                AlbumArtUrl = this.AlbumArtUrl,
                Artist = this.Artist,
                Name = this.Name
            };

            // Each entry in Songs is cast to FeaturedSong, so the list must hold only FeaturedSong
            // objects for one sub-box to be written per song.
            foreach (SongDescription song in this.Songs)
            {
                FeaturedSong featuredSong = song as FeaturedSong;
                albumBox.SubBoxes.Add(featuredSong.SaveFeatured());
            }

            return albumBox;
        }

        #endregion
    }
}
