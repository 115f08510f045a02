/*
 * Triggers HitFeedback lines one after another across all thirteen pitches over a given time, in
 * either direction. Play subtracts HitFeedback's current Duration from the requested time, so the
 * sweep ends that much earlier. Update fires every slot whose scheduled time falls within the
 * frame, then disables itself when the time is up.
 */
using System;
using Microsoft.Xna.Framework;
using DalviLia.Framework.Forms;

namespace PrinoZa.GameScreen
{
	public class Sweep : UIElement
	{ 
		TimeSpan duration;
		TimeSpan elapsed;

		bool direction;

		public HitFeedback HitFeedback
		{
			get;
			private set;
		}

		public Sweep (HitFeedback hitFeedback)
		{
			this.HitFeedback = hitFeedback;

			Enabled = false;
		} 

		public void Play (TimeSpan duration, bool direction)
		{
			this.duration = duration - HitFeedback.Duration;
			this.direction = direction;
			elapsed = TimeSpan.Zero;

			Enabled = true;
		}

		public override void Update (GameTime gameTime)
		{
			base.Update (gameTime);

			// before and after are slot positions at the start and end of the frame, and each
			// integer i from ceil(before) up to but not including after fires. Example: with a 260
			// ms duration and a frame from 20 to 40 ms, before is 1 and after is 2, so only i = 1
			// fires.
			float before = (float)elapsed.Ticks / duration.Ticks * 13;

			elapsed += gameTime.ElapsedGameTime;
			float after = (float)elapsed.Ticks / duration.Ticks * 13;

			for (int i = (int)Math.Ceiling (before); i < Math.Min (after, 13); ++i)
			{
				// When direction is true the pitches run from 6 down to -6, otherwise from -6 up
				// to 6. Each line fades over 200 ms.
				HitFeedback.Play (direction ? 6 - i : i - 6,
					TimeSpan.FromMilliseconds (200),
					TimeSpan.FromMilliseconds (i / 13.0f * duration.TotalMilliseconds) - elapsed);
			}

			if (elapsed >= duration)
			{
				Enabled = false;
			}
		}
	}
}
