/*
 * Represents a song offered in the store. Each instance gets a new random Id and carries a link,
 * an image URL, loaded album art and a match value.
 */
using System;
using DalviLia.Framework.Graphics;

namespace PrinoZa.Entities
{
    public class StoreSong : SongBase
    {
        Sprite albumArt;
        float matchValue;

        public string Link { get; private set; }
        public string ImageUrl { get; private set; }
        /// <summary>
        /// AlbumArt and MatchValue call the inherited OnPropertyChanged only on an actual change,
        /// so assigning the same sprite or value again notifies no one.
        /// </summary>
        public Sprite AlbumArt { get { return albumArt; } set { if (albumArt != value) { albumArt = value; OnPropertyChanged(); } } }
        public float MatchValue { get { return matchValue; } set { if (matchValue != value) { matchValue = value; OnPropertyChanged(); } } }

        public StoreSong(string artist, string title, string album, TimeSpan duration, string link, string imageUrl)
            : base(Guid.NewGuid(), artist, title, album, duration)
        {
            Link = link;
            ImageUrl = imageUrl;
        }
    }
}
