/*
 * Tracks the playback of one Animation as a play position that Update advances while the state is
 * Playing, and derives CurrentFrame from it. Pause, Play, Resume and Stop change the state, and
 * Stop also rewinds to the start. StateChanged fires whenever the state actually changes. Update
 * must be called every game tick for the position to move, and drawing reads State, CurrentFrame
 * and IsReversed.
 */
using System; using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace DalviLia.Framework.Graphics
{
    public class AnimationInstance
    {
        public Animation Animation { get; private set; }
        public int CurrentFrame
        {
            get
            {
                TimeSpan playPosition = PlayPosition;
                // Integer division picks the frame that covers the position: at 120 ms with 50 ms
                // frames the result is 2.
                return (int)(playPosition.Ticks / Animation.FrameDuration.Ticks);
            }
        }
        public bool IsLooped { get; set; }
        public bool IsReversed { get; set; }
        public TimeSpan PlayPosition { get; private set; }
        public AnimationState State
        {
            get { return state; }
            private set
            {
                if (state != value)
                {
                    state = value;
                    // Setting the same state again raises nothing, so repeated Play calls fire the
                    // event only once.
                    if (StateChanged != null) StateChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler StateChanged;

        private AnimationState state = AnimationState.Stopped;

        internal AnimationInstance(Animation animation)
        {
            this.Animation = animation;
        }

        public void Pause()
        {
            State = AnimationState.Paused;
        }

        public void Play()
        {
            State = AnimationState.Playing;
        }

        public void Resume()
        {
            // Resume only leaves the Paused state; a stopped instance stays stopped until Play is
            // called.
            if (State == AnimationState.Paused) State = AnimationState.Playing;
        }

        public void Stop()
        {
            // Rewinding first means a stopped instance restarts from frame 0 on the next Play.
            Seek(TimeSpan.Zero);
            State = AnimationState.Stopped;
        }

        public void Seek(TimeSpan timestamp)
        {
            // Duration is exclusive, so valid positions run from zero up to one tick before the
            // end.
            if (timestamp < TimeSpan.Zero || timestamp >= Animation.Duration) throw new ArgumentException("Timestamp is out of range.");
            PlayPosition = timestamp;
        }

        public void Seek(int frameIndex)
        {
            if (frameIndex >= Animation.FrameCount || frameIndex < 0) throw new ArgumentException("Frame index is out of range.");
            // Frame 3 with 50 ms frames seeks to 150 ms, which is the start of that frame.
            Seek(new TimeSpan(frameIndex * Animation.FrameDuration.Ticks));
        }

        public void Update(GameTime gameTime)
        {
            // Paused and stopped instances keep their position unchanged.
            if (State != AnimationState.Playing) return;
            PlayPosition += gameTime.ElapsedGameTime;

            // Overshooting the end restarts at zero instead of carrying the leftover time, so 210
            // ms in a 200 ms animation becomes 0, not 10 ms. An unlooped instance then stops.
            if (PlayPosition >= Animation.Duration)
            {
                Seek(TimeSpan.Zero);
                if (!IsLooped) Stop();
            }
        }
    }
}
