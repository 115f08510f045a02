/*
 * Checks that Matchmaker.Make scores each local song against each remote song and writes the score
 * into both songs' MatchingSongs, keyed by the other song's id. The tests expect case and
 * punctuation not to matter, other titles by the same artist to stay below a match, and equal
 * metaphone codes to match names spelled differently.
 */
using System;
using PrinoZa.Entities;
using Xunit;

namespace Core.Tests
{
    public class MatchmakerTests
    {
        private static SongBase Song(string artist, string title)
        {
            return new SongBase(Guid.NewGuid(), artist, title, "Album", TimeSpan.FromMinutes(3));
        }

        /// <summary>
        /// Reads b's recorded score in a's MatchingSongs. An unrecorded pair counts as 0, which the
        /// assertions treat like any low score.
        /// </summary>
        private static float Score(SongBase a, SongBase b)
        {
            float score;
            return a.MatchingSongs.TryGetValue(b.Id, out score) ? score : 0f;
        }

        [Fact]
        public void TheSameSongMatchesOnBothSides()
        {
            SongBase local = Song("Daft Punk", "One More Time");
            SongBase remote = Song("DAFT PUNK", "One more time!");
            SongBase other = Song("Metallica", "Nothing Else Matters");

            PrinoZa.Matchmaker.Matchmaker.Make(new[] { local }, new[] { other, remote });

            Assert.True(Score(local, remote) > 0.95f);
            Assert.Equal(Score(local, remote), Score(remote, local));
            // unrelated songs score about nothing and are not recorded
            Assert.True(Score(local, other) < 0.2f);
            // A low-scoring pair is expected to be left out of the other song's map entirely, not
            // stored as a small value.
            Assert.False(other.MatchingSongs.ContainsKey(local.Id));
        }

        [Fact]
        public void AnotherSongOfTheSameArtistIsNotTheSameSong()
        {
            SongBase local = Song("Metallica", "One");
            SongBase remote = Song("Metallica", "Enter Sandman");
            SongBase close = Song("Metallica", "One (Remastered)");

            PrinoZa.Matchmaker.Matchmaker.Make(new[] { local }, new[] { remote, close });

            Assert.True(Score(local, remote) < 0.95f);
            // The near title must score higher than a different title by the same artist, even
            // though neither is required to pass the match threshold.
            Assert.True(Score(local, close) > Score(local, remote));
        }

        [Fact]
        public void MetaphonesMatchSongsSpelledOtherwise()
        {
            SongBase a = Song("Beyonce", "Halo");
            SongBase b = Song("Bijonsze", "Hallo");
            // Both metaphone fields are set by hand to equal codes, so the pair must match
            // although the spelled artist and title differ.
            a.ArtistMetaphone = b.ArtistMetaphone = "PNS";
            a.TitleMetaphone = b.TitleMetaphone = "HL";

            PrinoZa.Matchmaker.Matchmaker.Make(new[] { a }, new[] { b });

            Assert.True(Score(a, b) > 0.95f);
        }
    }
}
