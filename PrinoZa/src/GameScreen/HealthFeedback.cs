/*
 * Shows a red colorize shader effect as a low-health warning. Activate turns it on and restarts
 * the timer only when the control was off. Deactivate just clears Active. Update keeps the control
 * on until at least MinimumDuration has passed and for as long as Active holds. Each update pulses
 * Interpolation with a half-sine over every two-second cycle, and raises it by 0.5 once health
 * drops to 0.15 or below.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PrinoZa.GameScreen
{
	public class HealthFeedback : EffectControl
	{
		public TimeSpan MinimumDuration
		{
			get { return TimeSpan.FromMilliseconds (2000); }
		}

		public BackgroundLayer.Screens.EndZoneScreen EndZoneScreen
		{
			get;
			private set;
		}

		public bool Active
		{
			get;
			private set;
		}

		TimeSpan elapsedTime = TimeSpan.Zero;

		public HealthFeedback (BackgroundLayer.Screens.EndZoneScreen endZoneScreen)
			: base (1)
		{
			EndZoneScreen = endZoneScreen;
		}

		protected override void LoadContent ()
		{
			base.LoadContent ();

			// A failed shader load is swallowed, so Effect stays null and Activate never enables
			// the control.
			try
			{
				Effect = Game.Content.Load<Effect> ("../Common/Effects/Colorize");
			}
			catch
			{
				
			}
		}

		public void Activate ()
		{
			// The timer is only reset when the control is off, so repeated calls extend a running
			// pulse instead of restarting it.
			if (!Enabled)
			{
				elapsedTime = TimeSpan.Zero;
			}

			Active = true;
			Enabled = Effect != null;
		}

		public void Deactivate ()
		{
			Active = false;
		}

		public override void Update (GameTime gameTime)
		{
			base.Update (gameTime);

			elapsedTime += gameTime.ElapsedGameTime;
			Enabled = elapsedTime < MinimumDuration || Active;

			// Example: at 2500 ms relativeTime is 0.25, so the sine term is sin(0.25π)·0.5 ≈
			// 0.354. Interpolation is then 0.354 above 0.15 health and 0.854 at or below it.
			float relativeTime = (float)(elapsedTime.Ticks % MinimumDuration.Ticks) / MinimumDuration.Ticks;
			float interpolation = (EndZoneScreen.Controller.Game.ScoreSystemController.Health > 0.15f ? 0.0f : 0.5f) + (float)Math.Sin (relativeTime * Math.PI) * 0.5f;

			if (Effect != null)
			{
				Effect.Parameters ["Color"].SetValue (new Color (255, 0, 0).ToVector3 ());
				Effect.Parameters ["Luma"].SetValue (new Vector3 (0.15f, 0.35f, 0.5f));
				Effect.Parameters ["Interpolation"].SetValue (interpolation);
			}
		}
	}
}
