/*
 * A touch cursor that shows the note being recorded. Its NoteProcessor builds the actual note,
 * while this class lays a trail of particles along the finger's path. Each move interpolates
 * points from the last trail point to the current position and emits a particle for each. The
 * whole trail is destroyed whenever the processor reports a control point, and particles leave the
 * list on their own once they finish.
 */
using PrinoZa.Entities;
using PrinoZa.GameLayer;
using PrinoZa.GameLayer.Screens;
using System;
using System.Collections.Generic;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Input.Touch;

namespace PrinoZa.GameScreen
{
    public class RecorderCursor : TouchCursor
    {
        public const int RecorderColor = 0;

        public Game GameScreen { get; private set; }
        public NoteProcessor NoteProcessor { get; private set; }

        private List<Particle> recordingParticles = new List<Particle>();

        private Note note;
        private Point point;

        public RecorderCursor(CursorManager cursorManager)
            : base(cursorManager)
        {
            GameScreen = CursorManager.GameScreen;
            // Created before this class subscribes to Selected, so the processor's handler runs
            // first and NoteProcessor.Note already exists when RecorderCursor_Selected reads its
            // Subtype; the base constructor's handlers run earlier still, so Pitch is already
            // updated.
            NoteProcessor = new NoteProcessor(this);
            NoteProcessor.ControlPointProcessed += NoteProcessor_ControlPointProcessed;

            Selected += RecorderCursor_Selected;
            Moved += RecorderCursor_Moved;
        }
        private void RecorderCursor_Selected(object sender, EventArgs e)
        {
            // A separate note in RecorderColor, distinct from NoteProcessor.Note, owns the trail
            // points.
            note = new Note(GameScreen.Sheet, NoteType.Guitar, false, RecorderColor, NoteProcessor.Note.Subtype, 0);
            point = new Point(note, true, GameScreen.EmitterScreen.CurrentTime, Pitch);
        }
        private void RecorderCursor_Moved(object sender, EventArgs e)
        {
            Point prev = NoteProcessor.Note.Points[NoteProcessor.Note.Points.Count - 1];

            float prevPitch = point.Pitch;
            // The trail follows the finger only when its pitch lies on the side of the last
            // control point that Moving points to; otherwise it stays level at that point's pitch,
            // which is always the result when Moving is 0.
            float currentPitch = (Math.Sign(NoteProcessor.Moving) == Math.Sign(Pitch - prev.Pitch)) ? Pitch : prev.Pitch;

            TimeSpan prevPlayPosition = point.PlayPosition;
            TimeSpan currentPlayPosition = GameScreen.EmitterScreen.CurrentTime;

            // The pitch difference is weighted by 1.5; the loop then emits one point per whole
            // unit of distance, so 3.4 gives points at 1/3.4, 2/3.4 and 3/3.4 of the way, and a
            // distance under 1 emits nothing and leaves point where it was.
            float distance = PointCollection.GetDistance(1.5 * (currentPitch - prevPitch), currentPlayPosition - prevPlayPosition, CursorManager.GameScreen.Sheet.Speed);

            for (int i = 1; i <= distance; i++)
            {
                float index = (float)i / distance;

                float pitch = (1 - index) * prevPitch + index * currentPitch;
                TimeSpan playPosition = prevPlayPosition + new TimeSpan((int)(index * (currentPlayPosition - prevPlayPosition).Ticks));

                point = new Point(note, true, playPosition, pitch);

                CursorManager.GameScreen.EmitterScreen.ParticleSeeker.Emit(point);

                Particle particle = CursorManager.GameScreen.EmitterScreen.ParticleSeeker.GetParticle(point);
                particle.StateChanged += Particle_StateChanged;
                recordingParticles.Add(particle);

                Hit(ColorCollection.GetColor(note.Color));
            }
        }
        /// <summary>
        /// Unsubscribes on Finished so a particle stops reaching this handler afterwards.
        /// </summary>
        private void Particle_StateChanged(object sender, EventArgs e)
        {
            Particle particle = sender as Particle;

            if (particle.State == ParticleState.Finished)
            {
                particle.StateChanged -= Particle_StateChanged;
                recordingParticles.Remove(particle);
            }
        }
        /// <summary>
        /// Destroys the whole trail each time the processor reports a control point; Clear then
        /// empties the list, including particles that never reported Finished.
        /// </summary>
        private void NoteProcessor_ControlPointProcessed(object sender, EventArgs e)
        {
            for (int i = 0; i < recordingParticles.Count; i++)
                recordingParticles[i].Destroy();

            recordingParticles.Clear();
        }
    }

}
