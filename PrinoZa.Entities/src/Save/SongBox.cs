/*
 * Serializes a song's Id, artist, album, title, duration, metaphone keys and a low-quality flag in
 * a box with version 0. The public constructor fixes the box type. The protected one lets
 * subclasses such as FeaturedSongBox supply their own type and version and then append their
 * fields after these.
 */
using System;
using System.IO;
using DalviLia.Framework.IO;

namespace PrinoZa.Save
{
    public class SongBox : FullBox
    {
        public Guid Id { get; set; }
        public string Artist { get; set; }
        public string Album { get; set; }
        public string Title { get; set; }
        public TimeSpan Duration { get; set; }
        public string ArtistMetaphone { get; set; }
        public string TitleMetaphone { get; set; }
        public bool LowQuality { get; set; }

        public SongBox()
            : base(Utils.ToUInt32("song"), 0)
        {
        }

        protected SongBox(uint boxType, uint version)
            : base(boxType, version)
        {            
        }

        protected override void Read(Stream input)
        {
            base.Read(input);

            // Field order here must match Write exactly, because subclasses read their own data
            // directly after LowQuality.
            Id = input.ReadGuid();
            Artist = input.ReadString();
            Album = input.ReadString();
            Title = input.ReadString();
            Duration = input.ReadTimeSpan();
            ArtistMetaphone = input.ReadString();
            TitleMetaphone = input.ReadString();
            LowQuality = input.ReadBoolean();
        }

        protected override void Write(Stream output)
        {
            base.Write(output);

            output.WriteGuid(Id);
            output.WriteString(Artist);
            output.WriteString(Album);
            output.WriteString(Title);
            output.WriteTimeSpan(Duration);
            output.WriteString(ArtistMetaphone);
            output.WriteString(TitleMetaphone);
            output.WriteBoolean(LowQuality);
        }
    }
}
