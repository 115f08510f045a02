/*
 * Song entry used in album listings. It is either a track from the device media library, kept in
 * Song, or a bundled asset named by AssetName, and it carries a thumbnail sprite that the owning
 * Album sets on every song whenever the album's own thumbnail changes.
 */
using System;
using Microsoft.Xna.Framework.Media;
using DalviLia.Framework.Graphics;

namespace PrinoZa.Entities
{
    public class SongDescription : SongBase
    {
        #region Members

        private Sprite thumbnail;

        #endregion

        #region Internal Properties

        /// <summary>
        /// The protected setter lets FeaturedSong store its playback address here through
        /// PlaybackUrl.
        /// </summary>
        public string AssetName { get; protected set; }

        #endregion

        #region Public Properties

        /// <summary>
        /// The song is only availabe to songs which aren't featured songs, i.e. songs coming from the Zune.
        /// </summary>
        public Song Song { get; private set; }

        /// <summary>
        /// Remember to unload the song thumbnails!
        /// </summary>
        public Sprite Thumbnail
        {
            get { return this.thumbnail; }
            // Uses the inherited PropertyChanged, raised only when a different sprite is assigned.
            set
            {
                if (this.thumbnail != value)
                {
                    this.thumbnail = value;
                    this.OnPropertyChanged();
                }
            }
        }

        #endregion

        #region Constructor

        public SongDescription()
        {
        }

        /// <summary>
        /// Every song built through here gets a new Guid, so two descriptions of the same track are
        /// not Equal.
        /// </summary>
        private SongDescription(string artist, string title, string album, TimeSpan duration)
            : base(Guid.NewGuid(), artist, title,  album,  duration)
        {
        }

        public SongDescription(string artist, string title, string album, TimeSpan duration, string assetName)
            : this(artist, title, album, duration)

        {
            // A null or empty asset name is refused, so a song built by this constructor always
            // has an asset to load.
            if (String.IsNullOrEmpty(assetName))
            {
                throw new ArgumentNullException();
            }

            this.AssetName = assetName;
        }


        public SongDescription(Song song)
            : this(song.Artist.Name, song.Name, song.Album.Name, song.Duration)
        {
            if (song == null)
            {
                throw new ArgumentNullException("song");
            }

            this.Song = song;
        }

        #endregion
    }
}
