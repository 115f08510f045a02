/*
 * A cursor that follows a note automatically. Assigning Note starts the cursor, and assigning null
 * stops it. Each Update interpolates the pitch between the note points around the emitter's
 * current time. The note is released once that time is no longer after its first point, or more
 * than 100 ms past its last point.
 */
using System;
using Microsoft.Xna.Framework;
using PrinoZa.Entities;
using Point = PrinoZa.Entities.Point;

namespace PrinoZa.GameScreen
{
	public class AutoCursor : Cursor
	{
		private Note note;

		public Note Note
		{
			get
			{
				return note;
			}
			set
			{
				note = value;
				if (note != null)
				{
					Start();
				}
				else
				{
					Stop();
				}
			}
		}

		public AutoCursor(CursorManager cursorManager)
			: base(cursorManager)
		{
		}

		protected override void Start()
		{
			base.Start();
			// Hidden for drum notes while the accelerometer is enabled, and shown in every other
			// case.
			base.Visible = ((Note.Type != NoteType.Drum) || !base.CursorManager.GameScreen.Menu.SettingsMenuController.AccelerometerEnabled);
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			if (Note == null)
			{
				return;
			}
			PointCollection points = Note.Points;
			TimeSpan currentTime = CursorManager.GameScreen.EmitterScreen.CurrentTime;
			TimeSpan timeSpan = currentTime - TimeSpan.FromMilliseconds(100.0);
			int num = 0;
			// Stops at the first point after the current time. num ranges from 0 to Count, and the
			// clamps below keep it inside the list. Before the first point or after the last one,
			// both lookups return the same point.
			for (; num < points.Count && points[num].PlayPosition <= currentTime; num++)
			{
			}
			Point point = points[MathHelper.Clamp(num, 0, points.Count - 1)];
			Point point2 = points[MathHelper.Clamp(num - 1, 0, points.Count - 1)];
			// Equal points give 0 and avoid dividing by zero. With points at 1s and 2s and a time
			// of 1.5s, the fraction is 0.5.
			double value = (point != point2) ? ((currentTime - point2.PlayPosition).TotalSeconds / (point.PlayPosition - point2.PlayPosition).TotalSeconds) : 0.0;
			Pitch = MathHelper.Lerp(point2.Pitch, point.Pitch, (float)value);
			// Setting Note to null calls Stop. A note whose first point has not yet passed is also
			// released here.
			if (!(Note.Points[0].PlayPosition < currentTime) || !(Note.Points[Note.Points.Count - 1].PlayPosition > timeSpan))
			{
				Note = null;
			}
		}
	}
}
