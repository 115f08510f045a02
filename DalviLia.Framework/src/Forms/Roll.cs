using System;
using Microsoft.Xna.Framework;

namespace DalviLia.Framework.Forms
{
	/// <summary>
	/// A <see cref="Roll"/> allows you to place a collection of
	/// <see cref="Control"/>s which can be scrolled vertically in unison.
	/// </summary>
	public class Roll : Control
	{
		/// <summary>
		/// The return-force towards the boundaries of the content, as a percentage of the lateral difference between the nearest boundary and the content's current position, per second.
		/// </summary>
		private const float SpringReturnRate = 0.1f;
		
		/// <summary>
		/// The return-force towards the boundaries of the content, as a flat rate which is applied per second.
		/// </summary>
		private const float SpringReturnMin = 2;
		
		/// <summary>
		/// The current position of the content.
		/// </summary>
		private Vector2 position;
		
		/// <summary>
		/// The position of the roll when selection began.
		/// </summary>
		private Vector2 position2;
		
		/// <summary>
		/// Gets the furthest-most upward offset of the content.
		/// </summary>
		/// <value>The baseline for content offsets.</value>
		private Vector2 bottom
		{
			get
			{
				float y = 0, x = 0, x2;
				for (int i = 0; i < this.Controls.Count; i++)
				{
					y += this.Controls[i].Size.Height * this.Controls[i].Scale;
					
					x2 = this.Controls[i].Size.Width * this.Controls[i].Scale;
					if (x < x2)
					{
						x = x2;
					}
				}
				// Spacing only goes between children, so n children add n - 1 gaps. The Max keeps
				// an empty roll from adding a negative gap.
				y += Math.Max(this.Controls.Count - 1, 0) * this.Spacing.Y;
				// Both margins are subtracted along with the content extent. For example, a height
				// of 800, a bottom margin of 20 and three 300-pixel children with a spacing of 10
				// give a content height of 920 and b.Y = 800 - 20 - 920 = -140.
				Vector2 b = (Vector2)this.Size - new Vector2(this.Margin.Right, this.Margin.Bottom) - new Vector2(x, y);
				// Only the Y extent decides. When the content fits inside the roll, the bottom
				// bound equals top, so there is nothing to scroll and the content always springs
				// back to top.
				if (b.Y < this.top.Y)
				{
					return b;
				}
				else
				{
					return this.top;
				}
			}
		}
		
		/// <summary>
		/// The furthest-most downward offset of the content.
		/// </summary>
		/// <value>The baseline for content offsets.</value>
		private Vector2 top
		{
			get
			{
				return new Vector2(this.Margin.Left, this.Margin.Top);
			}
		}
		
		/// <summary>
		/// Gets the scroll speed of the content.
		/// </summary>
		/// <value>The current rate of content motion per second.</value>
		public Vector2 Velocity
		{
			get;
			private set;
		}
		
		/// <summary>
		/// Gets or sets the space between children.
		/// </summary>
		/// <value>Empty space between each of the children.</value>
		public Vector2 Spacing { get; set; }
		
		/// <summary>
		/// A softness-factor regarding the pull/drag resistance offset of the content when being moved against the boundaries.
		/// </summary>
		public float Deceleration = 1500;
		
		/// <summary>
		/// The speed limit of the content.
		/// </summary>
		public float MaxVelocity = 2000;
		
		/// <summary>
		/// The maximum drag displacement limit, in pixels.
		/// </summary>
		public float SpringMaxDrag = 400;
		
		private float SpringMaxOffset
		{
			get
			{
				// The visible overshoot is capped at a third of the allowed drag distance.
				return this.SpringMaxDrag / 3;
			}
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Roll"/> class.
		/// </summary>
		/// <param name="screenManager">Manages this <see cref="Roll"/> instance.</param>
		public Roll(ScreenManager screenManager) : base(screenManager)
		{
			this.Multitouch = true;
			this.Selectable = true;
			this.Selected += this.List_Selected;
			this.FreeDrag += this.List_FreeDrag;
			this.Flick += this.List_Flick;
		}
		
		/// <summary>
		/// Allows the <see cref="Control"/> instance to initialize itself.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
			
			// Content starts at the top margin, before any drag or inertia.
			this.position = this.top;
			this.Organize(this.top);
		}
		
		protected override Size Resize()
		{
			if (this.AutoSize)
			{
				// An auto-sized roll fills the whole content resolution.
				return this.ScreenManager.ContentResolution;
			}
			return base.Resize();
		}
		
		private void List_Selected(object sender, EventArgs e)
		{
			this.Stop();
			// Extra fingers stop the motion but keep the original anchor, so adding a finger does
			// not make the content jump.
			if (this.Selections.Count == 1) // Only on initial selection.
			{
				this.position2 = this.position;
			}
		}
		
		private void List_FreeDrag(object sender, Input.Touch.GestureEventArgs e)
		{
			// The delta is divided by the number of touching fingers, so several fingers dragging
			// together move the content as one finger would.
			this.position2 += new Vector2(0, e.Gesture.Delta.Y) / this.Selections.Count;
		}
		
		private void List_Flick(object sender, Input.Touch.GestureEventArgs e)
		{
			// Only the vertical flick component is kept, so the roll never scrolls sideways.
			this.Velocity = new Vector2(0, e.Gesture.Delta.Y);
		}
		
		/// <summary>
		/// Stops the scrolling and any offsets.
		/// </summary>
		public void Stop()
		{
			this.Velocity = Vector2.Zero;
		}
		
		private void Organize(Vector2 position)
		{
			for (int i = 0; i < this.Controls.Count; i++)
			{
				// The visibility rectangle sits at the origin, so child positions are compared in
				// the roll's own coordinates.
				Rectangle visibility = new Rectangle(0, 0, this.Size.Width, this.Size.Height);
				Rectangle control = new Rectangle((int)position.X, (int)position.Y, (int)Math.Round(this.Controls[i].Size.Width * this.Controls[i].Scale), (int)Math.Round(this.Controls[i].Size.Height * this.Controls[i].Scale));
				
				// Only Y is assigned; each child keeps its own X.
				this.Controls[i].Position = new Vector2(this.Controls[i].Position.X, position.Y);
				// Children outside the roll's area are hidden, which also removes them from hit
				// testing, since hidden controls are skipped.
				this.Controls[i].Visible = visibility.Intersects(control);
				
				position += new Vector2(0, this.Controls[i].Size.Height * this.Controls[i].Scale + this.Spacing.Y);
			}
		}
		
		/// <summary>
		/// Clamps the value of X between min and max, but with a deceleration offset rather than a hard limit.
		/// </summary>
		/// <param name="x">The source, whose value will be clamped.</param>
		/// <param name="min">The lower bound.</param>
		/// <param name="max">The upper bound.</param>
		/// <returns>The clamped value of X with a soft limit.</returns>
		private float SoftClamp(float x, float min, float max)
		{
			if (x < min)
			{
				// The overshoot is scaled down to a third and capped. With SpringMaxDrag at 400,
				// dragging 200 past min shows 200 * 133.3 / 400 = 66.7, and any drag beyond 400
				// shows the full 133.3.
				return Math.Max(x - min, -this.SpringMaxDrag) * this.SpringMaxOffset / this.SpringMaxDrag + min;
			}

			if (x > max)
			{
				return Math.Min(x - max, this.SpringMaxDrag) * this.SpringMaxOffset / this.SpringMaxDrag + max;
			}

			return x;
		}
		
		/// <summary>
		/// A spring-like force that pulls the X value back towards the boundaries.
		/// </summary>
		/// <param name="x">The source, whose value will be nudged back to the bounds.</param>
		/// <param name="min">The lower bound.</param>
		/// <param name="max">The upper bound.</param>
		/// <returns>A clamped value of X.</returns>
		private static float ReturnClamp(float x, float min, float max)
		{
			if (x < min)
			{
				// Each call closes 10% of the gap plus 2 pixels, and Min stops it at the bound. A
				// position 50 below min moves 50 * 0.1 + 2 = 7, to 43 below. The step applies once
				// per frame, not scaled by time.
				return Math.Min(x + (min - x) * SpringReturnRate + SpringReturnMin, min);
			}
			
			if (x > max)
			{
				// Mirror of the lower bound: this moves down toward max and never past it.
				return Math.Max(x - (x - max) * SpringReturnRate - SpringReturnMin, max);
			}

			return x;
		}
		
		/// <summary>
		/// Dampens the global scrolling velocity as content is pulled farther away from the boundaries.
		/// </summary>
		/// <param name="v">The rate of motion along the x-axis to be decelerated.</param>
		/// <param name="dt">Deltatime is the amount of time in seconds that will be offset by this acceleration.</param>
		/// <param name="x">The current position along the x-axis, used to determine the current distance from the bounds.</param>
		/// <param name="min">The lower bound.</param>
		/// <param name="max">The upper bound.</param>
		/// <returns>A decelerated velocity.</returns>
		private float ApplyVelocity(float v, float dt, float x, float min, float max)
		{
			// The cap is applied before decay, so a flick above MaxVelocity loses its excess at
			// once.
			v = MathHelper.Clamp(v, -this.MaxVelocity, this.MaxVelocity);
			// Linear friction of Deceleration per second, floored at zero so the sign never flips.
			v = Math.Max(Math.Abs(v) - dt * this.Deceleration, 0) * Math.Sign(v);

			if (x < min)
			{
				// Outside the bounds, braking grows with the overshoot. At 50 pixels out with dt =
				// 1/60, 1500 * 50 / 5 / 60 = 250 is removed this frame on top of the normal
				// friction.
				return Math.Max(Math.Abs(v) - dt * this.Deceleration * (min - x) / 5, 0) * Math.Sign(v);
			}

			if (x > max)
			{
				return Math.Max(Math.Abs(v) - dt * this.Deceleration * (x - max) / 5, 0) * Math.Sign(v);
			}
			
			return v;
		}

		/// <summary>
		/// Moves the content with spring-like offsets per performance cycle.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			
			if (this.Selections.Count > 0)
			{
				// While any finger is down the content follows the drag anchor, softened past the
				// bounds; on release the softened value stays in position, so the spring starts
				// from what was on screen.
				this.position = new Vector2(this.SoftClamp(this.position2.X, this.bottom.X, this.top.X), this.SoftClamp(this.position2.Y, this.bottom.Y, this.top.Y));
			}
			else // Inertia
			{
				float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
				// Velocity decays before position moves, so the frame that reaches zero applies
				// the spring instead of one more step of motion.
				this.Velocity = new Vector2(this.ApplyVelocity(this.Velocity.X, dt, this.position.X, this.bottom.X, this.top.X), this.ApplyVelocity(this.Velocity.Y, dt, this.position.Y, this.bottom.Y, this.top.Y));
				
				if (this.Velocity == Vector2.Zero)
				{
					// The spring pull only starts once inertia has fully died out, so a flick past
					// an edge first slows down and then eases back.
					this.position = new Vector2(ReturnClamp(this.position.X, this.bottom.X, this.top.X), ReturnClamp(this.position.Y, this.bottom.Y, this.top.Y));
				}
				else
				{
					this.position += this.Velocity * dt;
				}
			}
			
			this.Organize(this.position);
		}
	}
}
