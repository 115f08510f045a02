/*
 * A pooled note sprite that travels from the emitter to its end position on the curve as its
 * Point's play time approaches. Start binds a Point and sets the state to None. Update turns play
 * time and sheet speed into progress, places and rotates the sprite, and in play mode lets the
 * subclass's Compare and HitTest move it to Missed or Hit. Every state change raises StateChanged.
 * Its handler plays feedback, reports to scoring, and on Finished releases selections, unbinds the
 * Point and raises Finished. In editing mode, drag, hold and deselect gestures edit the note's
 * control points.
 */
using System;
using Microsoft.Xna.Framework;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Input.Touch;

using PrinoZa.Entities;
using PrinoZa.GameLayer;

using Point = PrinoZa.Entities.Point;
using GestureType = Microsoft.Xna.Framework.Input.Touch.GestureType;

namespace PrinoZa.GameScreen
{
	public abstract class Particle : AnimationBox, IReusable
	{
		public event EventHandler StateChanged;
		public event EventHandler Finished;

		public ParticleSeeker ParticleSeeker
		{
			get;
			private set;
		}

		public BackgroundLayer.Screens.EndZoneScreen EndZone
		{
			get;
			private set;
		}

		public Point Point
		{
			get { return point; }
			private set
			{ 
				// Unsubscribing from the old point first keeps a reused particle from reacting to
				// a point it no longer shows.
				if (point != null)
				{
					point.Sheet.Points.ItemRemoved -= Points_ItemRemoved;
					point.PitchChanged -= Point_PitchChanged;
				}

				point = value;

				if (point != null)
				{
					point.PitchChanged += Point_PitchChanged;
					point.Sheet.Points.ItemRemoved += Points_ItemRemoved;
				}
			}
		}

		public ParticleState State
		{
			get { return state; }
			private set
			{
				// Only real transitions raise StateChanged, so assigning the same state again
				// neither replays feedback nor scores twice.
				if (state != value)
				{
					state = value;

					if (StateChanged != null)
					{
						StateChanged (this, EventArgs.Empty);
					}
				}
			}
		}

		public bool EditorSelected
		{
			get;
			private set;
		}

		/// <summary>
		/// This is the offset at full progress, and Update places the sprite at Interpolation times
		/// this vector.
		/// </summary>
		protected Vector2 positionEnd = Vector2.Zero;
		/// <summary>
		/// The Finished starting state keeps a fresh particle hidden and disabled until Start.
		/// </summary>
		ParticleState state = ParticleState.Finished;

		Point point;
		float rotationEnd;

		/// <summary>
		/// The drag direction is chosen on the first FreeDrag of a control point and kept until
		/// deselection.
		/// </summary>
		GestureType dragType = GestureType.None;

		public Particle (ParticleSeeker particleSeeker)
			: base (particleSeeker.ScreenManager)
		{
			this.ParticleSeeker = particleSeeker;
			this.EndZone = ParticleSeeker.EndZoneScreen;

			Enabled = false;
			Visible = false;

			HorizontalAlignment = HorizontalAlignment.Center;
			VerticalAlignment = VerticalAlignment.Center;

			AnimationInstanceChanged += Particle_AnimationInstanceChanged;

			StateChanged += Particle_StateChanged;

			Selected += Particle_Selected;
			FreeDrag += Particle_FreeDrag;
			Deselected += Particle_Deselected;
			Hold += Particle_Hold;
		}

		void Point_PitchChanged (object sender, EventArgs e)
		{
			// Passing half the scaled sprite height makes the sprite stop that far short of the
			// curve.
			EndZone.Interpolation.GetEndData (Point.Pitch, Size.Height * Scale / 2.0f, out positionEnd, out rotationEnd);
		}

		void Points_ItemRemoved (object sender, EventArgs e)
		{
			if (sender == Point)
			{
				Destroy ();
			}
		}

		public override bool InBounds (Vector2 vector)
		{
			GameLayer.Game game = ParticleSeeker.GameScreen;
			// Only particles in state None, and only outside the Playing state, accept touches for
			// editing.
			bool wrongPlacement = game.GameState != GameState.Playing && State == ParticleState.None;

			return wrongPlacement && base.InBounds (vector);
		}

		protected abstract void SetContent ();
		protected abstract bool HitTest ();
		protected abstract int Compare ();

		protected float Interpolation
		{
			get;
			private set;
		}

		void Particle_Selected (object sender, SelectionEventArgs e)
		{
			if (Point.ControlPoint && ParticleSeeker.GameScreen.GameState == GameState.Paused)
			{
				ParticleSeeker.GameScreen.EditorOverlay.NoteManager.ShowTrash ();
			}
		}

		void Particle_FreeDrag (object sender, GestureEventArgs e)
		{
			float pitch;
			TimeSpan position;

			// The touch position is converted from this control's space into the emitter screen's
			// space, then into a play time and pitch.
			Vector2 newPosition = ParticleSeeker.EmitterScreen.PointToClient (PointToScreen (e.Gesture.Position));

			EndZone.Interpolation.GetPositionData (newPosition, ParticleSeeker.GameScreen.EmitterScreen.CurrentTime, Point.Sheet.Speed, Size.Height * Scale / 2, out position, out pitch);

			// Dragging a control point snaps it and tracks the trash. Dragging any other point
			// inserts a new control point at the same time and pitch, and passes the touch to that
			// point's particle.
			if (Point.ControlPoint)
			{
				if (dragType == GestureType.None)
				{
					dragType = ParticleSeeker.Direction (this, e.Gesture.Position);
				}

				ParticleSeeker.Snap (this, dragType, position, pitch);

				ParticleSeeker.GameScreen.EditorOverlay.NoteManager.ActivateTrash (Point, pitch);
			}
			else
			{
				var newPoint = new Point (Point.Note, true, Point.PlayPosition, Point.Pitch);
				Point.Note.Points.Add (newPoint);

				ScreenManager.Select (e.Id, ParticleSeeker.GetParticle (newPoint));
			}
		}

		void Particle_Hold (object sender, GestureEventArgs e)
		{
			if (Point.ControlPoint)
			{
				// Holding the first or last control point of a guitar note adds a point 500 ms
				// before or after it. On a one-point note both flags are true and +500 ms wins.
				bool first = Point == Point.Note.Points [0];
				bool last = Point == Point.Note.Points [Point.Note.Points.Count - 1];

				if (Point.Note.Type == NoteType.Guitar)
				{
					if (first || last)
					{
						var newPoint = new Point (Point.Note, true, Point.PlayPosition + TimeSpan.FromMilliseconds (last ? 500 : -500), Point.Pitch);

						Point.Note.Points.Add (newPoint);

						ScreenManager.Deselect (e.Id);
					}
				}
			}
		}

		void Particle_Deselected (object sender, EventArgs e)
		{
			if (Point.ControlPoint)
			{
				// A point released over the trash is removed. Otherwise, a point that was dragged
				// and still belongs to the note is regenerated.
				if (ParticleSeeker.GameScreen.EditorOverlay.NoteManager.DeactivateTrash (Point))
				{
					Point.Note.Points.Remove (Point);
				}
				else if (Point.Note.Points.Contains (Point) && dragType != GestureType.None)
				{
					Point.Regenerate ();
				}

				ParticleSeeker.GameScreen.EditorOverlay.NoteManager.HideTrash ();

				dragType = GestureType.None;
			}
		}

		void Particle_AnimationInstanceChanged (object sender, EventArgs e)
		{
			if (AnimationInstance != null)
			{
				// This handler lets the end of the destroy animation move the particle to
				// Finished.
				AnimationInstance.StateChanged += AnimationInstance_StateChanged;
			}
		}

		void AnimationInstance_StateChanged (object sender, EventArgs e)
		{
			if ((sender as AnimationInstance).State == AnimationState.Stopped && State == ParticleState.Destroy)
			{
				State = ParticleState.Finished;
			}
		}

		void Particle_StateChanged (object sender, EventArgs e)
		{
			Enabled = State != ParticleState.Finished;
			Visible = State != ParticleState.Finished;
			
			if (State != ParticleState.Finished)
			{
				SetContent ();
			}

			// shouldMiss is true when the play position lies within 500 ms either side of LastLag,
			// and such misses are not scored. Example: play at 10.2 s with LastLag at 10.0 s gives
			// 200 ms, so the miss is not scored. If LastLag is null the flag stays false.
			bool shouldMiss = false;

			TimeSpan? positionSpan = null;

			if (ParticleSeeker.EmitterScreen.LastLag != null)
			{
				positionSpan = Point.PlayPosition - ParticleSeeker.EmitterScreen.LastLag;

				var min = -TimeSpan.FromMilliseconds (500);
				var max = TimeSpan.FromMilliseconds (500);

				shouldMiss = positionSpan > min && positionSpan < max;
			}

			switch (State)
			{
				case ParticleState.Hit:
				{
					if (Point.Note.Type == NoteType.Drum)
					{
						EndZone.DrumFeedback.Play ();
					}
					else
					{
						// Notes with more than one point trigger the longer swipe flash.
						EndZone.HitFeedback.Play (Point.Pitch, Point.Note.Points.Count > 1);
					}

					// Points are counted only in Playing mode while the game runs, so editor test
					// runs show feedback without scoring.
					if (ParticleSeeker.GameScreen.GameMode == GameMode.Playing && ParticleSeeker.GameScreen.GameState == GameState.Playing)
					{
						ParticleSeeker.GameScreen.ScoreSystemController.ParticleHit (this);
					}

					break;
				}

				case ParticleState.Missed:
				{
					if (!shouldMiss && ParticleSeeker.GameScreen.GameMode == GameMode.Playing && ParticleSeeker.GameScreen.GameState == GameState.Playing)
					{
						ParticleSeeker.GameScreen.ScoreSystemController.ParticleMissed (this);
					}

					break;
				}

				case ParticleState.Finished:
				{
					for (int i = 0; i < Selections.Count; ++i)
					{
						ScreenManager.Deselect (Selections [i]);
					}

					// Point is cleared only after deselection, because Particle_Deselected still
					// reads it.
					Point = null;

					if (Finished != null)
					{
						Finished (this, EventArgs.Empty);
					}

					break;
				}
			}
		}

		public void Destroy ()
		{
			// Only a live particle can start destroying, and later states ignore the call.
			if (State == ParticleState.None)
			{
				State = ParticleState.Destroy;
			}
		}

		public void Reset ()
		{
			// A scored particle returns to None so it can be judged again after seeking back.
			if (State == ParticleState.Hit || State == ParticleState.Missed)
			{
				State = ParticleState.None;
			}
		}

		public void Start (Point point)
		{
			// Point is set before State because the StateChanged handler reads it.
			Point = point;
			Selectable = ParticleSeeker.GameScreen.GameMode == GameMode.Editing;
			TintColor = ColorCollection.GetColor (Point.Note.Color);
			Interpolation = 0;

			State = ParticleState.None;

			Point_PitchChanged (point, EventArgs.Empty);
		}

		float GetOpacity (Point point)
		{
			return ParticleSeeker.GameScreen.EditorOverlay.NoteManager.TrashContains (point) ? 0.0f : 1.0f;
		}

		/// <summary>
		/// A non-control point blends the opacities of its neighbouring control points by index.
		/// Example: previous 2, current 3 and next 6 gives 0.75·previous + 0.25·next. A point
		/// missing from the list stays at 1.
		/// </summary>
		float GetOpacity ()
		{
			var points = Point.Note.Points;

			int current = points.IndexOf (Point);

			if (current < 0)
			{
				return 1.0f;
			}

			if (Point.ControlPoint)
			{
				return GetOpacity (Point);
			}

			int next = points.GetNextControlPoint (current);
			int previous = points.GetPreviousControlPoint (current);

			float index = (float)(current - previous) / (next - previous);

			return (1.0f - index) * GetOpacity (points [previous]) + index * GetOpacity (points [next]);
		}

		public override void Update (GameTime gameTime)
		{
			base.Update (gameTime);

			if (Point != null)
			{
				// Progress is 0 one sheet Speed before play time, 1 at play time and 2 one Speed
				// after. Example: a 2 s speed, play at 11 s and current time 10 s gives 0.5.
				float distance = 1.0f - (float)(Point.PlayPosition - ParticleSeeker.EmitterScreen.CurrentTime).Ticks / ParticleSeeker.Sheet.Speed.Ticks;

				if (distance < 0 || distance > 2)
				{
					State = ParticleState.Finished;
					return;
				}

				// Seeking back past the frozen progress clears a Hit or Missed result.
				if (ParticleSeeker.CanSeek && distance < Interpolation)
				{
					Reset ();
				}

				// Hit particles freeze where they were struck, while None and Missed particles
				// keep moving.
				if (State == ParticleState.None || State == ParticleState.Missed)
				{
					Interpolation = distance;
				}

				Position = Interpolation * positionEnd;
				// min(distance − 1, 0) runs from -1 up to 0, so the note spins only before arrival
				// and then holds rotationEnd.
				Rotation = Math.Min (distance - 1, 0) * Point.Note.Rotation * (float)Point.Note.Sheet.Speed.TotalSeconds + rotationEnd;

				EditorSelected = ParticleSeeker.GameScreen.GameMode == GameMode.Editing ? ParticleSeeker.GameScreen.EditorController.Selection.IsSelected (Point) : false;

				// Opacity is left alone while destroying.
				if (State != ParticleState.Destroy)
				{
					float opacity = ParticleSeeker.GameScreen.GameMode == GameMode.Editing ? GetOpacity () : 1.0f;
					Opacity = opacity;
				}

				if (ParticleSeeker.GameScreen.GameMode == GameMode.Playing || (ParticleSeeker.GameScreen.GameState == GameState.Playing && ParticleSeeker.GameScreen.EditorController.Test))
				{
					if (State == ParticleState.None)
					{
						// A result of 1 marks a miss, 0 runs HitTest, and any other value leaves
						// the state at None.
						switch (Compare ())
						{
							case 1:
							{
								State = ParticleState.Missed;
								return;
							}

							case 0:
							{
								if (HitTest ())
								{
									State = ParticleState.Hit;
								}

								break;
							}
						}
					}
				}
			}
		}
	}
}
