/*
 * Draws thirteen line sprites fanned around the end-zone emitter, one per integer pitch from -6 to
 * 6. Each line fades after it is triggered. Initialize builds each slot's angle, position and zero
 * opacity from EndZone.Interpolation, and LoadContent loads the textures. Play sets one slot's
 * opacity to 1, Update lowers every opacity linearly over Duration, and Draw renders the slots
 * that are still visible. Play needs Initialize to have filled the opacity list first.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework.Forms;

namespace PrinoZa.GameScreen
{
	public class HitFeedback : UIElement
	{
		public TimeSpan Duration
		{
			get;
			private set;
		}

		public BackgroundLayer.Screens.EndZoneScreen EndZone
		{
			get;
			private set;
		}

		List<Texture2D> lines = new List<Texture2D> ();
		List<float> angles = new List<float> ();
		List<Vector2> positions = new List<Vector2> ();
		/// <summary>
		/// These four parallel lists are indexed 0 to 12, where the index is the rounded pitch plus
		/// 6.
		/// </summary>
		List<float> opacity = new List<float> ();

		public HitFeedback (BackgroundLayer.Screens.EndZoneScreen endZone)
		{
			EndZone = endZone;
		}

		public void Play (float pitch, bool swipe)
		{
			// Multi-point notes get a 160 ms fade and single taps get 80 ms.
			Play (pitch, TimeSpan.FromMilliseconds (swipe ? 160 : 80), TimeSpan.Zero);
		}

		public void Play (float pitch, TimeSpan duration, TimeSpan elapsedTime)
		{
			// Example: pitch -2.4 rounds to -2, giving index 4, and pitch 9 is clamped to index
			// 12. Duration is shared by all slots, so the latest Play sets the fade rate for every
			// line still showing.
			int index = (int)System.Math.Round (pitch) + 6;
			index = System.Math.Min (System.Math.Max (index, 0), 12);

			opacity [index] = 1;
			Duration = duration;
		}

		protected override void LoadContent ()
		{
			base.LoadContent ();

			// The textures load in descending order, so index 0 holds Line13 and index 12 holds
			// Line1.
			for (int i = 13; i > 0; --i)
			{
				lines.Add (Game.Content.Load<Texture2D> (String.Format ("GameScreen/Lines/Line{0}", i)));
			}
		}

		public override void Initialize ()
		{
			base.Initialize ();

			int pitch = 6;
			for (int i = -pitch; i <= pitch; ++i)
			{
				double angle = EndZone.Interpolation.ToAngle (i);

				angles.Add ((float)-angle);
				positions.Add (EndZone.Interpolation.ToPosition (angle));
				opacity.Add (0.0f);
			}

			Position = EndZone.Interpolation.Emitter;
		}

		public override void Update (GameTime gameTime)
		{
			base.Update (gameTime);

			for (int i = 0; i < 13; ++i)
			{
				// Each frame subtracts elapsed/Duration, so a slot starting at 1 reaches 0 after
				// exactly Duration and is clamped there.
				opacity [i] = (float)Math.Max (opacity [i] - (float)gameTime.ElapsedGameTime.Ticks / Duration.Ticks, 0.0f);
			}
		}

		public override void Draw (GameTime gameTime)
		{
			base.Draw (gameTime);

			for (int i = 0; i < angles.Count; ++i)
			{
				if (opacity [i] > 0.0f)
				{
					// The line is full white above 0.7 opacity and scales linearly to transparent
					// below it. The origin is the texture's bottom centre, so the line rotates
					// about its base, and its position is made relative to the end-zone
					// controller.
					SpriteBatch.Draw (GlobalTransform, lines [i], positions [i] - EndZone.Controller.Position, null, opacity [i] > 0.7f ? Color.White : Color.White * (opacity [i] / 0.7f), angles [i], new Vector2 (lines [i].Width / 2.0f, lines [i].Height), 1.0f, SpriteEffects.None, 0.0f);
				}
			}
		}
	}
}
