/*
 * Saves a featured album's Id, album art URL, artist and name as a version-0 box.
 */
using System;
using System.IO;
using DalviLia.Framework.IO;

namespace PrinoZa.Save
{
    public class FeaturedAlbumBox : FullBox
    {
        public Guid Id { get; set; }
        public string AlbumArtUrl { get; set; }
        public string Artist { get; set; }
        public string Name { get; set; }

        public FeaturedAlbumBox() :base(Utils.ToUInt32("ftal"), 0)
        {
        }

        protected override void Read(Stream input)
        {
            base.Read(input);

            // Read must follow Write's order exactly (the Guid, then the three strings), since
            // nothing in the payload marks which string is which.
            Id = input.ReadGuid();
            AlbumArtUrl = input.ReadString();
            Artist = input.ReadString();
            Name = input.ReadString();
        }

        protected override void Write(Stream output)
        {
            base.Write(output);

            output.WriteGuid(Id);
            output.WriteString(AlbumArtUrl);
            output.WriteString(Artist);
            output.WriteString(Name);
        }
    }
}
