/*
 * Records a guitar note from a cursor's touch. Selection creates a note on the sheet with a
 * starting point, moves add points when the pitch starts or stops sliding, and deselection closes
 * the note with an end point. Start and end times are snapped through static fields shared by all
 * processors, so simultaneous touches line up. Every call to New or Change raises
 * ControlPointProcessed, even when no point was added.
 */
using PrinoZa.Entities;
using PrinoZa.GameLayer;
using System;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Input.Touch;

namespace PrinoZa.GameScreen
{
    public class NoteProcessor
    {
        public Note Note { get; private set; }
        public RecorderCursor Owner { get; private set; }
        /// <summary>
        /// Direction of the current slide: 0 while holding still, otherwise the sign of the
        /// smoothed velocity (+1 or -1).
        /// </summary>
        public int Moving { get; private set; }

        private const float VelocityLowPass = 0.3f;
        private static readonly TimeSpan MinHoldTime = TimeSpan.FromMilliseconds(250);
        private static readonly TimeSpan SynchronizationThreshold = TimeSpan.FromMilliseconds(100);
        /// <summary>
        /// Shared by every instance, so touches that start within 100 ms of each other get the same
        /// start time.
        /// </summary>
        private static TimeSpan lastStartTime = TimeSpan.Zero;
        private static TimeSpan lastEndTime = TimeSpan.Zero;

        private float previousIndex;
        private float velocity;

        public event EventHandler ControlPointProcessed;
        
        public NoteProcessor(RecorderCursor owner)
        {
            Owner = owner;
            Owner.Selected += Owner_Selected;
            Owner.Moved += Owner_Moved;
            Owner.Deselected += Owner_Deselected;
        }
        private static TimeSpan SynchronizeStartTime(TimeSpan startTime)
        {
            TimeSpan delta = startTime - lastStartTime;
            // Example: last start 5.00 s and a new touch at 5.08 s gives a delta of 80 ms, under
            // the threshold, so 5.00 s is returned and kept; a touch at 5.20 s would replace it.
            lastStartTime = (Math.Abs(delta.Ticks) < SynchronizationThreshold.Ticks) ? lastStartTime : startTime;
            return lastStartTime;
        }
        private static TimeSpan SynchronizeEndTime(TimeSpan endTime)
        {
            TimeSpan delta = endTime - lastEndTime;
            lastEndTime = (Math.Abs(delta.Ticks) < SynchronizationThreshold.Ticks) ? lastEndTime : endTime;
            return lastEndTime;
        }
        private void Owner_Selected(object sender, EventArgs e)
        {
            velocity = 0;
            // Seeding from the current pitch keeps the first move from reading as a jump from
            // zero.
            previousIndex = Owner.Pitch;
            Moving = 0;
            Note = new Note(Owner.GameScreen.Sheet, NoteType.Guitar, false);
            Owner.GameScreen.Sheet.Notes.Add(Note);
            New(Owner.Pitch, SynchronizeStartTime(Owner.GameScreen.EmitterScreen.CurrentTime));
        }
        private void Owner_Moved(object sender, EventArgs e)
        {
            // Exponential low-pass, 70% old velocity plus 30% of the pitch change since the last
            // move; from rest, a jump of 0.2 gives 0.06, enough to pass the 0.03 start threshold.
            velocity = velocity * (1 - VelocityLowPass) + (Owner.Pitch - previousIndex) * VelocityLowPass;
            previousIndex = Owner.Pitch;

            Point last = Note.Points[Note.Points.Count - 1];
            // A slide starts once smoothed velocity exceeds 0.03; if the last point is at least
            // 250 ms old, a point at its pitch is added first so the hold stays flat up to now.
            if (Moving == 0 && Math.Abs(velocity) > 0.03)
            {
                Moving = Math.Sign(velocity);

                if (Owner.GameScreen.EmitterScreen.CurrentTime - last.PlayPosition >= MinHoldTime)
                    Change(last.Pitch, Owner.GameScreen.EmitterScreen.CurrentTime);
            }
            if (Moving != 0)
            {
                // A slide ends when velocity drops below 0.01 (Moving back to 0) or changes sign
                // (Moving flips); either way a point is placed at the current pitch.
                if (Math.Abs(velocity) < 0.01 || Moving == -Math.Sign(velocity))
                {
                    Moving = (Math.Abs(velocity) < 0.01) ? 0 : Math.Sign(velocity);
                    Change(Owner.Pitch, Owner.GameScreen.EmitterScreen.CurrentTime);
                }
            }
        }
        private void Owner_Deselected(object sender, EventArgs e)
        {
            Game screen = Owner.GameScreen;
            // After the game has ended, the note closes at the song duration minus the sheet delay
            // instead of the emitter clock.
            TimeSpan playPosition = screen.GameState == GameState.Ended ? screen.SongDescription.Duration - 
                screen.SheetDescription.Delay : screen.EmitterScreen.CurrentTime;

            Change(Owner.Pitch, SynchronizeEndTime(playPosition));
            Note = null;
        }
        private void New(float pitch, TimeSpan playPosition)
        {
            // Rounds to the nearest whole pitch, so 2.6 becomes 3.
            pitch = (int)Math.Round(pitch);

            Note.Points.Add(new Point(Note, true, playPosition, pitch));

            if (ControlPointProcessed != null)
                ControlPointProcessed(this, EventArgs.Empty);
        }
        private void Change(float pitch, TimeSpan playPosition)
        {
            Point last = Note.Points[Note.Points.Count - 1];

            pitch = (int)Math.Round(pitch);
            // Clamped so points never go back in time; a point is added only when the rounded
            // pitch changed or 250 ms have passed since the last point.
            playPosition = playPosition > last.PlayPosition ? playPosition : last.PlayPosition;

            if (pitch != last.Pitch || playPosition - last.PlayPosition >= MinHoldTime)
                Note.Points.Add(new Point(Note, true, playPosition, pitch));

            if (ControlPointProcessed != null)
                ControlPointProcessed(this, EventArgs.Empty);
        }
    }
}
