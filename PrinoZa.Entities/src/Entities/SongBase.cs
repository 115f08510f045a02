/*
 * Core song record shared by library and featured songs: identity, tags, phonetic search keys, a
 * quality flag and matching songs with a strength for each match. It is stored in two ways. As a
 * SongBox tree, through Load and Save, it carries only id, tags, duration and matches. As a fixed
 * binary layout, through Serialize and the two Deserialize methods, it also carries the metaphone
 * strings and LowQuality. Equality and hashing use only Id, so two objects with the same Id count
 * as one song in lists and dictionaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PrinoZa.Save;
using DalviLia.Framework.Forms;
using DalviLia.Framework.IO;

namespace PrinoZa.Entities
{
    public class SongBase : INotifyPropertyChanged, global::PrinoZa.Entities.Save.ISerializable
    {
        #region Public Properties

        public Guid Id { get; set; }
        public string Artist { get; set; }
        public string Album { get; set; }
        public string Title { get; set; }
        public TimeSpan Duration { get; set; }
        private bool isOnline;
        /// <summary>
        /// Raises PropertyChanged only when the value actually changes; the other plain properties
        /// raise nothing.
        /// </summary>
        public bool IsOnline
        {
            get { return this.isOnline; }
            set
            {
                if (this.isOnline != value)
                {
                    this.isOnline = value;
                    this.OnPropertyChanged();
                }
            }
        }

        public Guid RowKey
        {
            get { return this.Id; }
            set { this.Id = value; }
        }

        public string ArtistMetaphone { get; set; }
        public string TitleMetaphone { get; set; }

        public bool LowQuality { get; set; }

        public LazyMatchingSongDictionary MatchingSongs { get; set; }

        #endregion

        #region Constructors

        public SongBase()
        {
            // Every constructor path passes through here, so MatchingSongs is set before Load or
            // Deserialize add matches to it.
            this.MatchingSongs = new LazyMatchingSongDictionary(0);
        }

        /// <summary>
        /// Takes title before album, unlike the order of the properties.
        /// </summary>
        public SongBase(Guid id, string artist, string title, string album, TimeSpan duration)
            : this()
        {
            this.Id = id;
            this.Artist = artist;
            this.Album = album;
            this.Title = title;
            this.Duration = duration;
        }

        /// <summary>
        /// Copies only artist, title, album and duration under a fresh Id, so the copy is not Equal
        /// to its source and has no matches, metaphones or LowQuality.
        /// </summary>
        public SongBase(SongBase songBase)
            : this(Guid.NewGuid(), songBase.Artist, songBase.Title, songBase.Album, songBase.Duration)
        {
        }

        #endregion

        #region Public Static Methods

        public static SongBase Load(Box box)
        {
            SongBox songBox = box as SongBox;
            // Only the SongBox fields and its "mtch" sub-boxes are read; metaphones and LowQuality
            // stay at their defaults, matching what Save writes.
            SongBase song = new SongBase(songBox.Id, songBox.Artist, songBox.Title, songBox.Album, songBox.Duration);
            foreach (MatchBox matchBox in songBox.SelectBoxes("mtch"))
            {
                song.MatchingSongs.Add(matchBox.Id, matchBox.MatchPower);
            }

            return song;
        }

        #endregion

        #region Public Methods

        public Box Save()
        {
            SongBox songBox = new SongBox
            {
                Id = this.Id,
                Artist = this.Artist,
                Album = this.Album,
                Title = this.Title,
                Duration = this.Duration
            };

            foreach (KeyValuePair<Guid, float> keyValuePair in this.MatchingSongs)
            {
                songBox.SubBoxes.Add(new MatchBox(keyValuePair.Key, keyValuePair.Value));
            }

            return songBox;
        }

        /// <summary>
        /// Reads, field by field and in the same order, the layout that Serialize writes, so any
        /// change to one must be made to the other. Null strings were written as empty, so they
        /// load as empty strings, not null.
        /// </summary>
        public static SongBase Deserialize(BinaryReader stream)
        {
            SongBase song = new SongBase();

            byte[] guidBytes = new byte[16];
            stream.Read(guidBytes, 0, guidBytes.Length);
            song.Id = new Guid(guidBytes);

            song.Artist = stream.ReadString();
            song.Album = stream.ReadString();
            song.Title = stream.ReadString();
            song.Duration = new TimeSpan(stream.ReadInt64());

            song.ArtistMetaphone = stream.ReadString();
            song.TitleMetaphone = stream.ReadString();
            song.LowQuality = stream.ReadBoolean();

            // The match count comes before the pairs, and each pair is a 16-byte Guid followed by
            // a 4-byte float strength.
            int count = stream.ReadInt32();
            for (int matchIndex = 0; matchIndex < count; matchIndex++)
            {
                stream.Read(guidBytes, 0, guidBytes.Length);
                song.MatchingSongs.Add(new Guid(guidBytes), stream.ReadSingle());
            }

            return song;
        }

        /// <summary>
        /// Reads a song written by Serialize into this instance (for readers that create the
        /// instance first, such as the remote cache).
        /// </summary>
        void global::PrinoZa.Entities.Save.ISerializable.Deserialize(BinaryReader stream)
        {
            // Reads into a temporary instance and copies each field over, so this object keeps its
            // identity for callers that created it first; the MatchingSongs dictionary is taken
            // from the temporary, not merged.
            SongBase song = Deserialize(stream);

            this.Id = song.Id;
            this.Artist = song.Artist;
            this.Album = song.Album;
            this.Title = song.Title;
            this.Duration = song.Duration;
            this.ArtistMetaphone = song.ArtistMetaphone;
            this.TitleMetaphone = song.TitleMetaphone;
            this.LowQuality = song.LowQuality;
            this.MatchingSongs = song.MatchingSongs;
        }

        /// <summary>
        /// The layout is a 16-byte Id; Artist, Album and Title as length-prefixed strings; 8-byte
        /// duration ticks; the two metaphone strings; a 1-byte LowQuality flag; a 4-byte match
        /// count; then a 16-byte Guid and a 4-byte float for each match. With no matches, the
        /// record ends at the count.
        /// </summary>
        public void Serialize(BinaryWriter stream)
        {
            stream.Write(this.Id.ToByteArray()); // 16 bytes
            stream.Write(this.Artist ?? "");
            stream.Write(this.Album ?? "");
            stream.Write(this.Title ?? "");

            stream.Write(this.Duration.Ticks); //8 bytes

            stream.Write(this.ArtistMetaphone ?? "");
            stream.Write(this.TitleMetaphone ?? "");

            stream.Write(this.LowQuality); //1byte

            stream.Write(this.MatchingSongs.Count); //4 bytes
            foreach (var song in this.MatchingSongs)
            {
                stream.Write(song.Key.ToByteArray()); // 16 bytes
                stream.Write(song.Value); //4 bytes
            }
        }

        public string GetSearchString()
        {
            // An artist that begins with "unknown" in any case, such as "Unknown Artist", is left
            // out and only the title is searched; in "The Unknown" the match is at index 4, so the
            // artist is kept.
            if (this.Artist.IndexOf("unknown", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return this.Title;
            }
            return this.Artist + " - " + this.Title;
        }

        public override bool Equals(object obj)
        {
            SongBase otherSong = obj as SongBase;
            if (otherSong == null)
            {
                return false;
            }

            // Identity is the Id alone, so equal tags under different Ids are different songs.
            return this.Id == otherSong.Id;
        }

        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }

        public override string ToString()
        {
            return this.Artist + " - " + this.Title;
        }

        #endregion

        #region Event Methods

        protected void OnPropertyChanged()
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, EventArgs.Empty);
            }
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
