/*
 * Plays a short RGB-split shake when a note is missed. Play restarts the 80 ms timer only when the
 * control is idle, and enables the control if the shader loaded. Update offsets the red and green
 * channels vertically in opposite directions. The offset ramps up over the first fifth of Duration
 * and then falls.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PrinoZa.GameScreen
{
	public class MissFeedback : EffectControl
	{
		public float Displacement
		{
			get { return 0.03f; }
		}

		public TimeSpan Duration
		{
			get { return TimeSpan.FromMilliseconds (80); }
		}

		TimeSpan elapsedTime = TimeSpan.Zero;

		public MissFeedback ()
			: base (0)
		{
			
		}

		protected override void LoadContent ()
		{
			base.LoadContent ();

			try
			{
				Effect = Game.Content.Load<Effect> ("../Common/Effects/RgbSplit");
			}
			catch
			{
				
			}
		}

		public void Play ()
		{
			if (!Enabled)
			{
				elapsedTime = TimeSpan.Zero;
			}

			Enabled = Effect != null;
		}

		public override void Update (GameTime gameTime)
		{
			base.Update (gameTime);

			elapsedTime += gameTime.ElapsedGameTime;
			Enabled = elapsedTime <= Duration;

			float interpolation = (float)elapsedTime.Ticks / Duration.Ticks;

			// Example: at 8 ms interpolation is 0.1, giving 0.5. Just under 16 ms it nears 1, at
			// 16 ms it is 0.8, and at 80 ms it reaches 0.
			float value = interpolation < 0.2 ? 5.0f * interpolation : 1.0f - interpolation;
			var vector = new Vector2 (0.0f, Displacement * value);

			Effect.Parameters ["Red"].SetValue (-vector);
			Effect.Parameters ["Green"].SetValue (vector);
		}
	}
}
