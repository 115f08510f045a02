using System;
using System.Collections.Generic;
using Android.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Info;
using DalviLia.Framework.IO;
using DalviLia.Framework.Web;
using Debug = System.Diagnostics.Debug;
using DalviLia.Framework.Forms;

namespace PrinoZa.Entities
{
    /// <summary>
    /// An album with its artist, name, songs and a thumbnail that is shared with every song. It is
    /// built from the device media library, from bundled content, or by derived types.
    /// </summary>
    public class Album : IComparable, INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// Above this many albums, album art is no longer loaded. See CheckAlbumLimit.
        /// </summary>
        private const int AlbumLimit = 400;

        #endregion

        #region Members

        /// <summary>
        /// Once set it is never cleared, so every later album skips its art, including art reloads.
        /// </summary>
        private static bool SkipAlbumArts;
        private Microsoft.Xna.Framework.Media.Album album;
        private Sprite thumbnail;

        #endregion

        #region Properties

        protected static int AlbumArtWidth
        {
            get;
            private set;
        }

        protected static int AlbumArtHeight
        {
            get;
            private set;
        }

        #endregion

        #region Public Properties

        public static GraphicsDevice GraphicsDevice { get; set; }
        public string Artist { get; set; }
        public string Name { get; set; }
        public Sprite Thumbnail
        {
            get { return this.thumbnail; }
            set
            {
                // The event only fires on an actual change, so setting the same sprite again does
                // not push it to the songs again.
                if (this.thumbnail != value)
                {
                    this.thumbnail = value;
                    if (this.ThumbnailChanged != null)
                    {
                        this.ThumbnailChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        public bool BuiltInAlbum { get; private set; }
        public List<SongDescription> Songs { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// This constructor is only for initializing derived classes.
        /// </summary>
        protected Album()
        {
            this.Songs = new List<SongDescription>();

            // Subscribed before any Thumbnail assignment in the derived constructors, so setting
            // the thumbnail always copies it to every song.
            this.ThumbnailChanged += this.Album_ThumbnailChanged;

            // The reload hook is only attached when a device exists when the album is constructed.
            // Albums created earlier never reload after a device reset.
            if (GraphicsDevice != null)
            {
                GraphicsDevice.DeviceReset += (sender2, args2) => this.Reload();
            }
        }

        public Album(string artist, string name, List<SongDescription> songs, Sprite thumbnail)
            : this()
        {
            this.Artist = artist;
            this.Name = name;
            // This replaces the list made by the base constructor. The thumbnail is assigned
            // afterwards so it reaches these songs.
            this.Songs = songs;
            this.Thumbnail = thumbnail;
            this.BuiltInAlbum = true;
        }

        static Album()
        {
            // Art size scales with screen width relative to an 800-pixel baseline. For example,
            // width 1600 gives scale 2 and a 244x208 thumbnail.
            float scale = DeviceInfo.Resolution.Width / 800f; //The resolution we're developing for is the default

            AlbumArtWidth = (int)(122f * scale);
            AlbumArtHeight = (int)(104f * scale);
        }

        public Album(Microsoft.Xna.Framework.Media.Album album)
            : this()
        {
            this.album = album;

            this.Artist = this.album.Artist.Name;
            this.Name = this.album.Name;

            // Every library song is wrapped with a fresh Guid, so ids differ on each load.
            for (int index = 0; index < this.album.Songs.Count; index++)
            {
                SongDescription song = new SongDescription(this.album.Songs[index]);
                this.Songs.Add(song);
            }

            // Art is skipped after the album limit is exceeded, when the album has no art, or when
            // there is no device to create a texture on.
            if (!SkipAlbumArts && this.album.HasArt && GraphicsDevice != null)
            {
                try
                {
                    Bitmap image = this.album.GetAlbumArt(AlbumArtWidth, AlbumArtHeight);
                    Texture2D texture = Texture2D.FromStream(GraphicsDevice, image);

                    // Crops the decoded art to the thumbnail aspect ratio instead of stretching
                    // it.
                    Rectangle croppedRectangle = FillRectangle.Get(AlbumArtWidth, AlbumArtHeight, texture.Width, texture.Height);

                    this.Thumbnail = new Sprite(texture, croppedRectangle); //Another method is to bake the image when it is retrieved from database
                }
                catch
                {
                    // Any failure while decoding leaves the album without a thumbnail instead of
                    // failing the whole load.
                    this.Thumbnail = null;
                }
            }
        }

        #endregion

        #region Events

        public event EventHandler ThumbnailChanged;
        /// <summary>
        /// Pushes the album thumbnail to every song. The songs share the same sprite instance.
        /// </summary>
        private void Album_ThumbnailChanged(object sender, EventArgs e)
        {
            for (int index = 0; index < this.Songs.Count; index++)
            {
                this.Songs[index].Thumbnail = this.thumbnail;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Called on device reset. It only refreshes an existing thumbnail of a library album that
        /// still has art.
        /// </summary>
        public virtual void Reload()
        {
            if (!SkipAlbumArts && this.album != null && this.album.HasArt && this.Thumbnail != null)
            {
                this.Thumbnail.Reload(this.album.GetThumbnail());
            }
        }

        /// <summary>
        /// Call this before constructing library albums. The flag only affects albums built or
        /// reloaded after it is set.
        /// </summary>
        public static void CheckAlbumLimit(int albumCount)
        {
            if (albumCount > AlbumLimit)
            {
                SkipAlbumArts = true;
            }
        }

        #endregion

        #region Implementation of IComparable

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="obj"/> in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="obj"/>. Greater than zero This instance follows <paramref name="obj"/> in the sort order.
        /// </returns>
        /// <param name="obj">An object to compare with this instance. </param><exception cref="T:System.ArgumentException"><paramref name="obj"/> is not the same type as this instance. </exception><filterpriority>2</filterpriority>
        public int CompareTo(object obj)
        {
            // Non-albums and null sort after this album. Ordering is by artist, then by name.
            Album other = obj as Album;

            if (other == null)
            {
                return 1;
            }

            // Throws if Artist is null.
            int artistCompare = this.Artist.CompareTo(other.Artist);

            if (artistCompare != 0)
            {
                return artistCompare;
            }

            return this.Name.CompareTo(other.Name);
        }

        #endregion

        #region Overridden Methods

        public override string ToString()
        {
            return this.Artist + " - " + this.Name;
        }

        #endregion

        #region Implementation of INotifyPropertyChanged

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event EventHandler PropertyChanged;

        #endregion
    }
}
