/*
 * Describes one note sheet for a song: its identity, author, timing offset, play and rating
 * statistics, and links to the song and sheet data. Several setters raise PropertyChanged only
 * when the value actually changes. Load and Save convert to and from a DescriptionBox that carries
 * a nested song box. CompareTo orders featured sheets first and then by descending WeightedRating,
 * while equality and hashing use Id alone.
 */
using System;
using PrinoZa.Save;
using DalviLia.Framework.Forms;
using DalviLia.Framework.IO;

namespace PrinoZa.Entities
{
    public class SheetDescription : IComparable, INotifyPropertyChanged
    {
        TimeSpan delay;
        float rating;
        int ratingCount;
        bool uploaded;
        SheetType sheetType;
        Guid songId;

        public Guid Id { get; set; }
        public string AuthorName { get; set; }
        public TimeSpan Delay { get { return delay; } set { if (delay != value) { delay = value; OnPropertyChanged(); } } }
        public int PlayCount { get; set; }
        public float Rating { get { return rating; } set { if (rating != value) { rating = value; OnPropertyChanged(); } } }
        public int RatingCount { get { return ratingCount; } set { if (ratingCount != value) { ratingCount = value; OnPropertyChanged(); } } }
        public bool Uploaded { get { return uploaded; } set { if (uploaded != value) { uploaded = value; OnPropertyChanged(); } } }
        public bool Featured { get; set; }
        public bool Free { get; set; }
        public Guid SongId
        {
            // When a SongBase is attached, its Id takes precedence, so the stored songId only
            // matters for descriptions without a song object.
            get { return SongBase == null ? songId : SongBase.Id; }
            set { songId = value; }
        }
        public SongBase SongBase { get; set; }
        public Sheet Sheet { get; set; }
        public SheetType SheetType { get { return sheetType; } set { if (sheetType != value) { sheetType = value; OnPropertyChanged(); } } }
        public bool IsTutorial { get; protected set; }

        /// <summary>
        /// This is a helper for sorting songs by rating.
        /// </summary>
        public float WeightedRating { get; set; }

        /// <summary>
        /// Alias for Id; reading or writing RowKey reads or writes Id.
        /// </summary>
        public Guid RowKey { get { return Id; } set { Id = value; } }

        public bool IsComplete
        {
            get
            {
                bool complete;
                // Any exception while reaching the first and last points, for example from a null
                // Sheet or SongBase, makes the result false instead of propagating.
                try
                {
                    var firstNote = Sheet.Notes[0];
                    var lastNote = Sheet.Notes[Sheet.Notes.Count - 1];
                    var firstPoint = firstNote.Points[0];
                    var lastPoint = lastNote.Points[lastNote.Points.Count - 1];
                    // Complete means the first point starts within 30 seconds and the last point
                    // reaches 95% of the song duration minus 5 seconds. For a 200-second song, the
                    // last point must be at 185 s or later.
                    complete = firstPoint.PlayPosition <= TimeSpan.FromSeconds(30) && lastPoint.PlayPosition >= TimeSpan.FromSeconds(SongBase.Duration.TotalSeconds * .95f - 5);
                }
                catch
                {
                    complete = false;
                }
                return complete;
            }
        }

        public DateTime LastPlayed { get; set; }

        public event EventHandler PropertyChanged;

        public SheetDescription()
        {
        }

        public SheetDescription(SongBase songBase)
            : this(songBase, TimeSpan.Zero, "")
        {
        }
			
        public SheetDescription(SongBase song, TimeSpan delay, string authorName)
        {
            if (song == null)
                throw new ArgumentNullException("song");

            // Each new description gets a fresh Id; Load then overwrites it with the saved one.
            Id = Guid.NewGuid();
            AuthorName = authorName;
            Delay = delay;

            SongBase = song;
        }

        public static SheetDescription Load(Box box)
        {
            DescriptionBox descBox = box as DescriptionBox;

            // Expects box to be a DescriptionBox holding a song sub-box; the song is loaded first
            // because the constructor requires it.
            SheetDescription desc = new SheetDescription(SongBase.Load(descBox.SelectSingleBox("song")));
            desc.Id = descBox.Id;
            desc.AuthorName = descBox.AuthorName;
            desc.Delay = descBox.Delay;
            desc.PlayCount = descBox.PlayCount;
            desc.Rating = descBox.Rating;
            desc.Uploaded = descBox.Uploaded;
            desc.RatingCount = descBox.RatingCount;
            desc.LastPlayed = descBox.LastPlayed;
            return desc;
        }

        public Box Save()
        {
            DescriptionBox desc = new DescriptionBox();
            desc.Id = Id;
            desc.AuthorName = AuthorName;
            desc.Delay = Delay;
            desc.PlayCount = PlayCount;
            desc.Rating = Rating;
            desc.Uploaded = Uploaded;
            desc.RatingCount = RatingCount;
            desc.LastPlayed = LastPlayed;
            // The song is stored as a sub-box, which Load reads back by selecting the song box.
            desc.SubBoxes.Add(SongBase.Save());
            return desc;
        }

        public int CompareTo(object obj)
        {
            SheetDescription desc = obj as SheetDescription;
            // Featured sorts before non-featured. Between two sheets of the same featured state,
            // negating the comparison puts higher WeightedRating first, so 4.5 sorts before 3.0.
            if (Featured && !desc.Featured)
                return -1;
            if (!Featured && desc.Featured)
                return 1;
            return -WeightedRating.CompareTo(desc.WeightedRating);
        }

        public override bool Equals(object obj)
        {
            SheetDescription desc = obj as SheetDescription;
            if (desc == null)
                return false;
            return Id == desc.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            return SongBase + " by " + AuthorName;
        }

        /// <summary>
        /// Sends EventArgs.Empty, so handlers learn only that something changed, not which
        /// property.
        /// </summary>
        protected void OnPropertyChanged()
        {
            if (PropertyChanged != null)
                PropertyChanged(this, EventArgs.Empty);
        }
    }
}
