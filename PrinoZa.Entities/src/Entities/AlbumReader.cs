using System;
using System.Collections.Generic;
using Android.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using DalviLia.Framework.Graphics;

namespace PrinoZa.Entities
{
    /// <summary>
    /// This class will read the Album's save data from the specified resource.
    /// </summary>
    public class AlbumReader : ContentTypeReader<Album>
    {
        #region Implementation Methods

        /// <summary>
        /// Called to read the typed data from the content stream.
        /// </summary>
        /// <param name="input">A ContentReader bound to the stream to read. </param><param name="existingInstance">If not null, used to populate existing data. </param>
        protected override Album Read(ContentReader input, Album existingInstance)
        {
            // The read order must match the bundled album format: artist, name, thumbnail texture,
            // song count, then per song artist, title, album, duration ticks and asset name.
            string artist = input.ReadString();
            string name = input.ReadString();
            Texture2D thumbnailTexture = input.ReadObject<Texture2D>();
            List<SongDescription> songs = new List<SongDescription>();
            int songsCount = input.ReadInt32();
            for (int songIndex = 0; songIndex < songsCount; songIndex++)
            {
                // The arguments are evaluated left to right, which keeps this matching the stored
                // field order.
                songs.Add(new SongDescription(input.ReadString(), input.ReadString(), input.ReadString(), new TimeSpan(input.ReadInt64()), input.ReadString()));
            }
            //The existingInstance should be null.  This is because while load may be on a daemon thread, the album needs to be avaiable to the main thread.
            //Therefore the album must be read fresh.

            if (existingInstance != null)
            {
                existingInstance.Artist = artist;
                existingInstance.Name = name;
                // This path assumes the existing instance already has a thumbnail.
                existingInstance.Thumbnail.Reload(thumbnailTexture, null);
                existingInstance.Songs = songs;
            }

            // Bundled albums are marked BuiltInAlbum by this constructor.
            return existingInstance ?? new Album(artist, name, songs, new Sprite(thumbnailTexture));
        }

        #endregion
    }
}
