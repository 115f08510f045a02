/*
 * Marks highlight runs of notes through StarScore. Each note gets a weight from how densely and
 * how varied the notes after it come. The top-weighted note then repeatedly starts a 3-second
 * marked run, and nearby weights are damped so later picks land elsewhere. The list must be
 * non-empty, and it is scanned as ordered by first play time.
 */
using System;
using System.Collections.Generic;

using PrinoZa.Save;

namespace PrinoZa.Entities
{
    public static class StarScoreGenerator
    {
        private const int SecondsPerRegion = 30;

        private const float RegionLength = 3;
        private const float MuteLenght = 20;

        private const float MutePower = 0.5f;

        public static void Generate(List<NoteBox> notes)
        {
            for (int i = 0; i < notes.Count; i++)
            {
                notes[i].StarScore = false;
            }

            float[] weights = CalculateWeights(notes);


            // Picks floor(lastTime / 30) - 1 runs: a last note at 125 s gives 3, and a song under
            // 60 s gives none.
            for (int region = (int)notes[notes.Count - 1].PlayPositions[0].TotalSeconds / SecondsPerRegion - 1; region > 0; region--)
            {
                // Find pick
                float bestValue = 0;
                // Ties keep the earliest note; if no weight is above zero, the pick is index 0.
                int bestIndex = 0;
                for (int i = 0; i < weights.Length; i++)
                {
                    if (weights[i] > bestValue)
                    {
                        bestValue = weights[i];
                        bestIndex = i;
                    }
                }

                // Mark all next within region
                int index = bestIndex;
                float maxTime = (float)notes[bestIndex].PlayPositions[0].TotalSeconds + 3;
                while (index < notes.Count && notes[index].PlayPositions[0].TotalSeconds < maxTime)
                {
                    notes[index].StarScore = true;
                    index++;
                }

                // Mute
                index = bestIndex;
                float maxMuteTime = (float)notes[index].PlayPositions[0].TotalSeconds + RegionLength + MuteLenght;
                while (index < notes.Count && notes[index].PlayPositions[0].TotalSeconds < maxMuteTime)
                {
                    // Weights in the marked window become 0; later ones, up to 23 s past the pick,
                    // scale by (t - maxTime) / 20 * 0.5, so a note 13 s after the pick keeps 0.25.
                    weights[index] *= notes[index].PlayPositions[0].TotalSeconds < maxTime ? 0 : ((float)notes[index].PlayPositions[0].TotalSeconds - maxTime) / MuteLenght * MutePower;
                    index++;
                }


                index = bestIndex;
                float minMuteTime = (float)notes[index].PlayPositions[0].TotalSeconds - RegionLength;
                while (index >= 0 && notes[index].PlayPositions[0].TotalSeconds > minMuteTime)
                {
                    // This factor is negative, so notes up to 3 s before the pick drop to weight
                    // zero or below and cannot be picked again.
                    weights[index] *= (minMuteTime - (float)notes[index].PlayPositions[0].TotalSeconds) / MuteLenght * MutePower;
                    index--;
                }
            }

        }

        private static float[] CalculateWeights(List<NoteBox> notes)
        {
            float[] weights = new float[notes.Count];

            // Back to front: weight = 0.9 * next weight + 0.1 / gap, doubled when the first
            // pitches differ, so a 0.25 s gap to another pitch adds 0.8; the last note keeps 0.
            for (int i = notes.Count - 1; i > 0; i--)
            {
                NoteBox next = notes[i];
                NoteBox prev = notes[i - 1];

                // calculate score
                float timePassed = (float)next.PlayPositions[0].TotalSeconds - (float)prev.PlayPositions[0].TotalSeconds;
                // Gaps of 0.01 s or less, as in chords, copy the next weight.
                if (timePassed > 0.01f)
                {
                    weights[i - 1] = Math.Max(0.9f * weights[i] + (0.1f / (float)timePassed) * (next.Pitches[0] == prev.Pitches[0] ? 1 : 2), 0);
                }
                else
                {
                    weights[i - 1] = weights[i];
                }
            }

            return weights;
        }
    }
}
