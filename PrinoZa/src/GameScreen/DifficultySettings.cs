/*
 * Holds per-difficulty tuning: health gains and losses, their star-score variants, the multiplier
 * cap, star-score length and speed. The static constructor builds it once into a lookup keyed by
 * Difficulty. Score increases are shared constants, equal at every level, while health values vary
 * by level. Callers fetch a preset through Get, and nothing outside the class can create or change
 * one, so all callers asking for the same difficulty share one unchanging object.
 */
using PrinoZa.Entities;
using System;
using System.Collections.Generic;

namespace PrinoZa.GameScreen
{
    public class DifficultySettings
    {
        private static readonly Dictionary<Difficulty, DifficultySettings> difficulties;

        #region Score

        /// <summary>
        /// Plain points per hit; the star-score variants double them, 100 to 200 for a note and 10
        /// to 20 for a swipe.
        /// </summary>
        public const int NoteHitScoreIncrease = 100;
        public const int SwipeHitScoreIncrease = 10;
        public const int NoteHitStarScoreScoreIncrease = 200;
        public const int SwipeHitStarScoreScoreIncrease = 20;

        /// <summary>
        /// Star-score increments per hit; a note adds five times what a swipe adds, 0.05 against
        /// 0.01.
        /// </summary>
        public const float NoteHitStarScoreIncrease = 0.05f;
        public const float SwipeHitStarScoreIncrease = 0.01f;

        #endregion
        #region Health

        /// <summary>
        /// Health deltas per event, assigned only by the private constructor, so each preset is
        /// fixed once the static constructor has run.
        /// </summary>
        public float NoteHitHealthIncrease { get; private set; }
        public float NoteMissHealthDecrease { get; private set; }

        public float SwipeHitHealthIncrease { get; private set; }
        public float SwipeMissHealthDecrease { get; private set; }

        public float CursorMissHealthDecrease { get; private set; }

        public float NoteHitStarScoreHealthIncrease { get; private set; }
        public float NoteMissStarScoreHealthDecrease { get; private set; }

        public float SwipeHitStarScoreHealthIncrease { get; private set; }
        public float SwipeMissStarScoreHealthDecrease { get; private set; }

        public float CursorMissStarScoreHealthDecrease { get; private set; }

        #endregion

        public int MaxMultiplier { get; private set; }
        /// <summary>
        /// Passed as the twelfth constructor argument: 8, 8, 8, 6, 4 from Beginner to Expert.
        /// </summary>
        public float StarScoreLength { get; private set; }
        /// <summary>
        /// Drops by a quarter second per level, from 2.0 s at Beginner through 1.75, 1.5 and 1.25
        /// to 1.0 s at Expert.
        /// </summary>
        public TimeSpan Speed { get; private set; }

        /// <summary>
        /// Arguments are positional in the constructor's parameter order, and some slots reuse the
        /// score constants above as health values, so changing those constants also changes these
        /// presets.
        /// </summary>
        static DifficultySettings()
        {
            difficulties = new Dictionary<Difficulty, DifficultySettings>();

            // Beginner has the largest note-hit health gain (0.05) and the smallest note-miss loss
            // (0.01); by Expert the note-hit gain falls to 0.01 and the note-miss loss rises to
            // 0.07.
            difficulties.Add(Difficulty.Beginner, new DifficultySettings(NoteHitStarScoreIncrease, SwipeHitStarScoreIncrease, 
                SwipeHitStarScoreIncrease, 0.00f, 0.00f, 0.1f, 0.00f, 0.02f, 0.00f, 0, 4, 8, TimeSpan.FromSeconds(2.0)));
            // Every preset passes zero for all three star-score miss decreases, so those
            // properties read 0 at each level.
            difficulties.Add(Difficulty.Easy, new DifficultySettings(0.03f, 0.03f, 0.005f, 0.000f, 0.000f, 0.06f, 0.00f,
                SwipeHitStarScoreIncrease, 0.00f, 0.00f, 4, 8, TimeSpan.FromSeconds(1.75)));
            // The swipe-hit health gain halves from 0.005 here to 0.0025 at Hard and reaches 0 at
            // Expert, the only level that charges for a swipe miss (0.001).
            difficulties.Add(Difficulty.Medium, new DifficultySettings(0.02f, NoteHitStarScoreIncrease, 0.005f, 0.000f, 0.000f,
                0.04f, 0.00f, SwipeHitStarScoreIncrease, 0.00f, 0.00f, 4, 8, TimeSpan.FromSeconds(1.5)));
            // Hard is the first level whose cursor misses cost health, and its max multiplier
            // rises to 6.
            difficulties.Add(Difficulty.Hard, new DifficultySettings(0.015f, NoteHitStarScoreIncrease, 0.0025f, 0.000f, 0.025f,
                0.03f, 0.00f, 0.005f, 0.00f, 0.000f, 6, 6, TimeSpan.FromSeconds(1.25)));
            // Expert has the shortest window, one second, and the highest max multiplier, 8.
            difficulties.Add(Difficulty.Expert, new DifficultySettings(SwipeHitStarScoreIncrease, 0.07f, 0.000f, 0.001f, 0.04f,
                0.02f, 0.00f, 0.000f, 0.00f, 0.000f, 8, 4, TimeSpan.FromSeconds(1.0)));
        }

        /// <summary>
        /// Private, so the five presets above are the only instances; parameters map one-to-one
        /// onto the properties in declaration order.
        /// </summary>
        private DifficultySettings(float noteHitHealthIncrease, float noteMissHealthDecrease, float swipeHitHealthIncrease, 
            float swipeMissHealthDecrease, float cursorMissHealthDecrease, float noteHitStarScoreHealthIncrease,
            float noteMissStarScoreHealthDecrease, float swipeHitStarScoreHealthIncrease, float swipeMissStarScoreHealthDecrease,
            float cursorMissStarScoreHealthDecrease, int maxMultiplier, float starScoreLength, TimeSpan speed)
        {
            NoteHitHealthIncrease = noteHitHealthIncrease;
            NoteMissHealthDecrease = noteMissHealthDecrease;
            SwipeHitHealthIncrease = swipeHitHealthIncrease;
            SwipeMissHealthDecrease = swipeMissHealthDecrease;
            CursorMissHealthDecrease = cursorMissHealthDecrease;
            NoteHitStarScoreHealthIncrease = noteHitStarScoreHealthIncrease;
            NoteMissStarScoreHealthDecrease = noteMissStarScoreHealthDecrease;
            SwipeHitStarScoreHealthIncrease = swipeHitStarScoreHealthIncrease;
            SwipeMissStarScoreHealthDecrease = swipeMissStarScoreHealthDecrease;
            CursorMissStarScoreHealthDecrease = cursorMissStarScoreHealthDecrease;
            MaxMultiplier = maxMultiplier;
            StarScoreLength = starScoreLength;
            Speed = speed;
        }
        /// <summary>
        /// Returns the shared preset, not a copy; the dictionary indexer throws
        /// KeyNotFoundException for a Difficulty that has no entry.
        /// </summary>
        public static DifficultySettings Get(Difficulty difficulty)
        {
            return difficulties[difficulty];
        }
    }
}
