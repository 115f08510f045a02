/*
 * Animates the owner control's Scale between OutScale when hidden and InScale when shown. Show and
 * Hide only start a transition. Update moves Interpolation by elapsed time over Duration, sets the
 * state to Shown or Hidden when it reaches 1 or 0, eases it along a Hermite curve and blends the
 * two scales into Owner.Scale. Reaching Shown or Hidden, including at initialization, snaps
 * Interpolation to the matching end.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DalviLia.Framework.Forms
{
	public class ScalingBehavior : Control
	{
		#region Fields

		private State state;

		#endregion

		#region Properties

		public float Interpolation { get; private set; }

		public TimeSpan Duration { get; set; }

		public float InScale { get; set; }

		public float OutScale { get; set; }

		public Control Owner { get; private set; }

		public State State
		{
			get
			{
				return state;
			}
			set
			{
				if (this.State != value)
				{
					state = value;
					if (StateChanged != null)
						StateChanged(this, EventArgs.Empty);
				}
			}
		}

		#endregion

		#region Events

		public event EventHandler<EventArgs> StateChanged;

		#endregion

		#region Initialization

		public ScalingBehavior(Control owner) : base(owner.ScreenManager)
		{
			Owner = owner;

			Duration = TimeSpan.FromMilliseconds(100);

			InitializedChanged += ScalingBehavior_StateChanged;
			StateChanged += ScalingBehavior_StateChanged;
		}

		#endregion

		#region Members

		public override void Initialize()
		{
			base.Initialize();

			if (State == State.Shown)
				Owner.Scale = InScale;
			else if (State == State.Hidden)
				Owner.Scale = OutScale;
		}

		private void ScalingBehavior_StateChanged(object sender, EventArgs e)
		{
			if (State == State.Shown)
				Interpolation = 1;

			else if (State == State.Hidden)
				Interpolation = 0;
		}

		public void Show()
		{
			if (State == State.Hidden || State == State.Hiding)
				State = State.Showing;
		}

		public void Hide()
		{
			if (State == State.Shown || State == State.Showing)
				State = State.Hiding;
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			// Example: a 16 ms frame with the default 100 ms Duration adds 0.16, so a full
			// transition takes seven frames.
			float delta = (float)gameTime.ElapsedGameTime.Ticks / Duration.Ticks;

			switch (State)
			{
				case State.Showing:
					Interpolation = MathHelper.Clamp(Interpolation + delta, 0, 1);

					if (Interpolation == 1)
						State = State.Shown;
					break;

				case State.Hiding:
					Interpolation = MathHelper.Clamp(Interpolation - delta, 0, 1);

					if (Interpolation == 0)
						State = State.Hidden;
					break;
			}

			// The curve leaves 0 at slope 1 and reaches 1 at slope 0, so motion is slowest near
			// the shown end. Owner.Scale is written every frame, even when no transition is
			// running.
			float t = MathHelper.Hermite(0, 1, 1, 0, Interpolation);

			Owner.Scale = (1 - t) * OutScale + t * InScale;
		}

		#endregion
	}
}
