/*
 * Drives a short screen shake. Play restarts a 200 ms timer and enables the control only if the
 * displacement shader loaded. Each Update then feeds the shader a decaying sine offset, and the
 * control disables itself once the timer passes Duration.
 */
using Microsoft.Xna.Framework;
using System;

namespace PrinoZa.GameScreen
{
    public class DrumFeedback : EffectControl
    {
        public float Displacement { get { return 0.015f; } }
        public TimeSpan Duration { get { return TimeSpan.FromMilliseconds(200); } }

        private TimeSpan elapsedTime = TimeSpan.Zero;

        public DrumFeedback()
            : base(0)
        {
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            try
            {
                // Load failures are swallowed; Play then enables the control only when Effect is
                // non-null.
                Effect = Game.Content.Load<Microsoft.Xna.Framework.Graphics.Effect>("../Common/Effects/Displacement");
            }
            catch { }
        }

        public void Play()
        {
            elapsedTime = TimeSpan.Zero;
            Enabled = (Effect != null);
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            elapsedTime += gameTime.ElapsedGameTime;
            Enabled = (elapsedTime <= Duration);
            float index = (float)elapsedTime.Ticks / (float)Duration.Ticks;
            // Three full sine cycles over the duration, damped linearly to zero: at index 1/12 the
            // factor is sin(π/2)·(11/12) ≈ 0.92, and at index 0.5 (100 ms) it is sin(3π) = 0.
            float factor = (float)Math.Sin(6 * index * Math.PI) * (1.0f - index);
            // An even OrientationDifference shakes along X and an odd one along Y.
            Microsoft.Xna.Framework.Vector2 displacement = factor * Displacement *
                (ScreenManager.OrientationDifference % 2 == 0 ? Microsoft.Xna.Framework.Vector2.UnitX : Microsoft.Xna.Framework.Vector2.UnitY);

            Effect.Parameters["Offset"].SetValue(displacement);
        }
    }
}
