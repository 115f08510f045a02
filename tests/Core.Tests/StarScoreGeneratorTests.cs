/*
 * Checks that StarScoreGenerator.Generate marks the densest stretch of a long song as star score
 * and marks nothing in a song under a minute. Every note box starts with StarScore already set, so
 * the expected false values show that Generate clears marks as well as setting them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrinoZa.Entities;
using PrinoZa.Save;
using Xunit;

namespace Core.Tests
{
    public class StarScoreGeneratorTests
    {
        private static NoteBox Note(double seconds, int pitch)
        {
            // The box starts marked, so a false value afterwards proves that Generate cleared it.
            var box = new NoteBox { StarScore = true };
            box.PlayPositions.Add(TimeSpan.FromSeconds(seconds));
            box.Pitches.Add(pitch);
            return box;
        }

        /// <summary>
        /// A note every two seconds up to the given time, with a burst of ten quick notes of changing
        /// pitch starting at 40 s.
        /// </summary>
        private static List<NoteBox> SongWithBurst(double lastSecond)
        {
            var notes = new List<NoteBox>();
            for (double t = 0; t <= lastSecond; t += 2)
            {
                // At 40 s the two-second note is replaced by ten notes 0.1 s apart, from 40.0 to
                // 40.9, with the pitch alternating between 0 and 1.
                if (t == 40)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        notes.Add(Note(40 + i * 0.1, i % 2));
                    }
                    continue;
                }
                notes.Add(Note(t, 0));
            }
            return notes;
        }

        [Fact]
        public void TheDensestStretchOfALongSongBecomesStarScore()
        {
            List<NoteBox> notes = SongWithBurst(94);

            StarScoreGenerator.Generate(notes);

            // Selecting from 40 s up to but not including 41 s catches exactly the ten burst
            // notes.
            var burst = notes.Where(n => n.PlayPositions[0] >= TimeSpan.FromSeconds(40) && n.PlayPositions[0] < TimeSpan.FromSeconds(41)).ToList();
            Assert.Equal(10, burst.Count);
            Assert.All(burst, n => Assert.True(n.StarScore));
            // far from the burst nothing is marked
            Assert.All(notes.Where(n => n.PlayPositions[0] < TimeSpan.FromSeconds(30) || n.PlayPositions[0] > TimeSpan.FromSeconds(70)),
                n => Assert.False(n.StarScore));
        }

        [Fact]
        public void SongsUnderAMinuteGetNoStarScore()
        {
            // With the last note at 58 s the song stays under a minute. The burst is the same, yet
            // no note may stay marked.
            List<NoteBox> notes = SongWithBurst(58);

            StarScoreGenerator.Generate(notes);

            Assert.All(notes, n => Assert.False(n.StarScore));
        }
    }
}
