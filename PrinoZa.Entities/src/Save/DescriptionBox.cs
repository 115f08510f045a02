/*
 * Serializes SheetDescription fields as a box created with format version 2. Read handles older
 * versions by consuming the fields they contained that version 2 no longer keeps, while Write
 * always emits the version-2 layout.
 */
using System;
using System.IO;
using DalviLia.Framework.IO;

namespace PrinoZa.Save
{
    public class DescriptionBox : FullBox
    {
        public Guid Id { get; set; }
        public string AuthorName { get; set; }
        public TimeSpan Delay { get; set; }
        public int PlayCount { get; set; }
        public float Rating { get; set; }
        public bool Uploaded { get; set; }
        public int RatingCount { get; set; }
        public DateTime LastPlayed { get; set; }

        public DescriptionBox()
            : base(Utils.ToUInt32("desc"), 2)
        {
        }

        protected override void Read(System.IO.Stream input)
        {
            base.Read(input);

            Id = input.ReadGuid();
            AuthorName = input.ReadString();
            // Versions before 2 hold an extra string after the author name, which is read and
            // discarded.
            if (Version < 2)
                input.ReadString();
            Delay = input.ReadTimeSpan();
            PlayCount = input.ReadInt32();
            Rating = input.ReadSingle();
            // Versions before 2 also carry a string, an integer and a float after Rating. These
            // are consumed to keep the stream aligned and then dropped.
            if (Version < 2)
            {
                input.ReadString();
                input.ReadInt32();
                input.ReadSingle();
            }
            Uploaded = input.ReadBoolean();

            // RatingCount exists from version 1 on, and LastPlayed only in version 2; older data
            // gets 0 and a fixed default date.
            RatingCount = Version < 1 ? 0 : input.ReadInt32();
            LastPlayed = Version < 2 ? new DateTime(1904, 1, 1) : input.ReadDateTime();
        }

        protected override void Write(System.IO.Stream output)
        {
            base.Write(output);

            output.WriteGuid(Id);
            output.WriteString(AuthorName);
            output.WriteTimeSpan(Delay);
            output.WriteInt32(PlayCount);
            output.WriteSingle(Rating);
            output.WriteBoolean(Uploaded);
            output.WriteInt32(RatingCount);
            output.WriteDateTime(LastPlayed);
        }
    }
}
