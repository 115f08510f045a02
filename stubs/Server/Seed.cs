// Stand-in for the game's server: the starting content it holds so that a new user sees songs,
// sheets, a featured album (art, a short silent .m4a, an ad image) and a message. All made up.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinoZa.Server
{
    public static class Seed
    {
        public const string AlbumArtFile = "art.png";
        public const string AdFile = "ad.png";
        public const string AudioFile = "silence.m4a";

        /// <summary>Length of files/silence.m4a.</summary>
        public static readonly TimeSpan AudioDuration = TimeSpan.FromSeconds(75);

        public static readonly Guid TeamUserId = new Guid("00000000-0000-4000-8000-000000000001");
        public static readonly Guid AuthorUserId = new Guid("00000000-0000-4000-8000-000000000002");

        public static void Fill(State state, string baseUrl)
        {
            DateTime start = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            var team = state.GetOrCreateUser(TeamUserId);
            team.Name = State.TeamName;
            var author = state.GetOrCreateUser(AuthorUserId);
            author.Name = "StandInAuthor";

            // Featured album: its songs are also in the song list (under other ids), with sheets.
            var album = new FeaturedAlbumRecord
            {
                Id = new Guid("00000000-0000-4000-8000-0000000000a1"),
                Artist = "The Stand-ins",
                Name = "Quiet Demo",
                AlbumArtUrl = baseUrl + "/files/" + AlbumArtFile,
                FeaturedSongs = new List<FeaturedSongRecord>()
            };
            string[] featuredTitles = { "First Light", "Low Tide" };
            for (int i = 0; i < featuredTitles.Length; i++)
            {
                var song = state.AddSong(new Guid("00000000-0000-4000-8000-0000000001" + (i + 1).ToString("00")), album.Artist, featuredTitles[i], album.Name, AudioDuration, start);
                // The featured song is the phone's copy of the song (a local song with its own id);
                // matching pairs it with the song list's entry, as for any song on the phone.
                album.FeaturedSongs.Add(new FeaturedSongRecord
                {
                    Id = new Guid("00000000-0000-4000-8000-0000000005" + (i + 1).ToString("00")),
                    Artist = song.Artist,
                    Title = song.Title,
                    Duration = song.Duration,
                    ArtistMetaphone = song.ArtistMetaphone,
                    TitleMetaphone = song.TitleMetaphone,
                    PlaybackUrl = baseUrl + "/files/" + AudioFile,
                    AdUrl = baseUrl + "/files/" + AdFile,
                    AdRedirectUrl = baseUrl + "/store/album/quiet-demo",
                    MoreUrl = baseUrl + "/store/album/quiet-demo",
                    AnalyticsId = "featured-" + (i + 1),
                    Campaign = "stand-in"
                });
                // The first featured song's sheet is free, so a new user can play it at once.
                AddSheet(state, new Guid("00000000-0000-4000-8000-0000000002" + (i + 1).ToString("00")), song, team, true, i == 0, start.AddDays(i), 4.5f, 12 + i, 40 - i * 10);
            }
            state.FeaturedAlbums.Add(album);

            var songs = new[]
            {
                ("Paper Lanterns", "Night Market", "Lantern Walk", 200),
                ("Paper Lanterns", "Night Market", "Steam and Neon", 185),
                ("Northbound", "Long Roads", "Mile Marker", 232),
                ("Northbound", "Long Roads", "Rest Stop Radio", 174),
                ("Clockwork Finch", "Gears", "Tin Wings", 211),
                ("Clockwork Finch", "Gears", "Spring Loaded", 198),
                // The songs of the game's built-in album (PrinoZa/Content/Placeholders.txt).
                ("PrinoZa", "Collection 1", "Placeholder One", 20),
                ("PrinoZa", "Collection 1", "Placeholder Two", 25),
                ("PrinoZa", "Collection 1", "Placeholder Three", 30)
            };
            for (int i = 0; i < songs.Length; i++)
            {
                var song = state.AddSong(new Guid("00000000-0000-4000-8000-0000000003" + (i + 1).ToString("00")), songs[i].Item1, songs[i].Item3, songs[i].Item2, TimeSpan.FromSeconds(songs[i].Item4), start.AddDays(1));
                AddSheet(state, new Guid("00000000-0000-4000-8000-0000000004" + (i + 1).ToString("00")), song, i % 2 == 0 ? team : author, i % 2 == 0, false, start.AddDays(2 + i), 3f + (i % 3) * 0.5f, 3 + i, 5 + i * 7);
            }

            state.Messages.Add(new MessageRecord
            {
                Date = start,
                Title = "Welcome",
                Message = "This is the stand-in server: a few songs and sheets to try, and a featured album of silence.",
                ReadMoreLink = baseUrl + "/store/album/quiet-demo"
            });
        }

        static void AddSheet(State state, Guid id, SongRecord song, UserRecord user, bool featured, bool free, DateTime created, float rating, int ratingCount, int plays)
        {
            state.Sheets[id] = new SheetRecord
            {
                Id = id,
                SongId = song.Id,
                AuthorId = user.Id,
                AuthorName = user.Name,
                Delay = TimeSpan.Zero,
                Featured = featured,
                Free = free,
                Created = created,
                PlayCount = plays,
                SeedRating = rating,
                SeedRatingCount = ratingCount,
                GzipSheet = Notes(song.Duration)
            };
        }

        /// <summary>
        /// A sheet as the game's editor and upload make one: a note every 0.75 s from 2 s to 3 s
        /// before the end, mostly drum notes at pitch 0 (where the editor puts them and where the
        /// game hits them), every fourth a line note held 0.5 s at one pitch (two points, as
        /// recording writes a finger held still). One 3 s drum roll (a note every 0.25 s) per 30 s
        /// of song after the first bears the star score, as StarScoreGenerator marks the densest
        /// 3 s on upload: a song over a minute can fill the star bar.
        /// </summary>
        static byte[] Notes(TimeSpan duration)
        {
            var notes = new List<(int, (TimeSpan, int)[])>();
            var rolls = new List<double>();
            double end = duration.TotalSeconds - 3;
            int index = 0;
            // The generator counts its regions from the last note, which lies in the last 0.75 s before end.
            for (double t = 2; t < end; index++)
            {
                if (rolls.Count < (int)end / 30 - 1 && t >= 30 * (rolls.Count + 1))
                {
                    rolls.Add(t);
                    for (int i = 0; i < 12; i++)
                        notes.Add((0, new[] { (TimeSpan.FromSeconds(t + i * 0.25), 0) }));
                    t += 3;
                    continue;
                }
                int pitch = index % 9 - 4;
                if (index % 4 == 3)
                    notes.Add((1, new[] { (TimeSpan.FromSeconds(t), pitch), (TimeSpan.FromSeconds(t + 0.5), pitch) }));
                else
                    notes.Add((0, new[] { (TimeSpan.FromSeconds(t), 0) }));
                t += 0.75;
            }
            return State.BuildSheet(notes, position => rolls.Exists(t => position.TotalSeconds >= t && position.TotalSeconds < t + 3));
        }
    }
}
