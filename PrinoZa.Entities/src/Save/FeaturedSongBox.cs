/*
 * Extends the song box with six strings for a featured song: ad and redirect URLs, playback and
 * more URLs, an analytics id and a campaign. It passes its own box type and version 0 to SongBox's
 * protected constructor, so it is stored under a different type while reusing the song fields.
 */
using System.IO;
using DalviLia.Framework.IO;

namespace PrinoZa.Save
{
    public class FeaturedSongBox : SongBox
    {
        public string AdUrl { get; set; }
        public string AdRedirectUrl { get; set; }
        public string PlaybackUrl { get; set; }
        public string MoreUrl { get; set; }
        public string AnalyticsId { get; set; }
        public string Campaign { get; set; }
        
        public FeaturedSongBox()
            : base(Utils.ToUInt32("ftso"), 0)
        {
        }

        protected override void Read(Stream input)
        {
            // The SongBox fields come first in the stream, and the six strings follow in the same
            // order Write uses.
            base.Read(input);

            AdUrl = input.ReadString();
            AdRedirectUrl = input.ReadString();
            PlaybackUrl = input.ReadString();
            MoreUrl = input.ReadString();
            AnalyticsId = input.ReadString();
            Campaign = input.ReadString();
        }

        protected override void Write(Stream output)
        {
            base.Write(output);

            output.WriteString(AdUrl);
            output.WriteString(AdRedirectUrl);
            output.WriteString(PlaybackUrl);
            output.WriteString(MoreUrl);
            output.WriteString(AnalyticsId);
            output.WriteString(Campaign);
        }
    }
}
