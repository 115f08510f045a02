using System;
using PrinoZa.Entities;

namespace Game.Tests
{
    /// <summary>Small sheets for the test songs.</summary>
    public static class Sheets
    {
        public static TimeSpan S(double seconds)
        {
            return TimeSpan.FromSeconds(seconds);
        }

        /// <summary>Drum notes at the given seconds.</summary>
        public static Sheet Drums(bool starScore, params double[] seconds)
        {
            var sheet = new Sheet();
            AddDrums(sheet, starScore, seconds);
            return sheet;
        }

        public static void AddDrums(Sheet sheet, bool starScore, params double[] seconds)
        {
            foreach (var second in seconds)
                sheet.Notes.Add(new Note(sheet, NoteType.Drum, starScore, S(second), 0));
        }

        /// <summary>Evenly spaced times: count of them from first, step apart.</summary>
        public static double[] Times(double first, double step, int count)
        {
            var times = new double[count];
            for (int i = 0; i < count; i++)
                times[i] = first + step * i;
            return times;
        }
    }
}
