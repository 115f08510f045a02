/*
 * A floating score label that moves through three states. Appearing slides it from StartPosition
 * to EndPosition over 300 ms, In holds it there while it fades out over 100 ms, and Out hides and
 * disables it. Each state change resets the elapsed timer, so every phase is timed from zero.
 */
namespace PrinoZa.GameLayer.Screens.ScoreSystem
{
	using System;
	using DalviLia.Framework.Forms;
	using Microsoft.Xna.Framework;

	public class ScoreAdder : StringBox
	{
		#region --Properties--
		public Vector2 StartPosition
		{
			get;
			set;
		}
		public Vector2 EndPosition
		{
			get;
			set;
		}

		public int Score
		{
			get;
			private set;
		}

		public State State
		{
			get
			{
				return state;
			}

			private set
			{
				if (state != value)
				{
					state = value;

					if (StateChanged != null)
					{
						StateChanged(this, EventArgs.Empty);
					}
				}
			}
		}
		#endregion

		#region --Methods--
		public ScoreAdder(ScreenManager screenManager)
			:
			base(screenManager)
		{
			Visible = false;
			this.HorizontalAlignment = DalviLia.Framework.Forms.HorizontalAlignment.Right;

			StateChanged += ScoreAdder_StateChanged;
		}

		protected override void LoadContent()
		{
			base.LoadContent();

			this.Font = this.Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Large");
		}

		/// <summary>
		/// Only starts from Out, so replaying an adder mid-animation just updates its text and
		/// colour.
		/// </summary>
		public void Show()
		{
			if (State == State.Out)
			{
				State = State.Appearing;
			}
		}

		public void Hide()
		{
			State = State.Out;
		}

		/// <summary>
		/// Writes the score text and tint first, then starts the slide.
		/// </summary>
		public void Play(int score, Color color)
		{
			this.Score = score;
			String.Replace(this.Score);
			TintColor = color;

			Show();
		}
		#endregion

		#region -- Controls --
		private void ScoreAdder_StateChanged(object sender, EventArgs e)
		{
			this.elapsedTime = TimeSpan.Zero;
			// Enabled and Visible both follow the state, so an Out adder neither updates through
			// its own logic nor draws.
			this.Enabled = (State != State.Out);
			this.Visible = (State != State.Out);
		}
		#endregion

		#region -- Update --
		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			if (State != State.Out)
			{
				this.elapsedTime += gameTime.ElapsedGameTime;
			}

			// Transitions are checked before animating. On the update that switches state the
			// elapsed time is already zero, so In starts at opacity 0.5.
			if (this.State == State.Appearing && this.elapsedTime >= this.animationTime)
			{
				State = State.In;
			}
			else if (State == State.In && this.elapsedTime >= this.fadeTime)
			{
				State = State.Out;
			}

			if (State == State.Appearing)
			{
				// Hermite with zero tangents eases in and out. At 150 ms part is 0.5 and opacity
				// 0.75, falling to 0.5 on arrival.
				float part = (float)this.elapsedTime.Ticks / (float)animationTime.Ticks;

				Position = Vector2.Hermite(StartPosition, Vector2.Zero, EndPosition, Vector2.Zero, part);
				Opacity = 1 - part / 2;
			}
			else if (State == State.In)
			{
				Position = EndPosition;

				float part = (float)this.elapsedTime.Ticks / (float)this.fadeTime.Ticks;
				// Continues from 0.5 down to 0 as the 100 ms run out, after which the state
				// becomes Out.
				Opacity = (1 - part) / 2;
			}
		}
		#endregion

		#region --Variables--
		private TimeSpan animationTime = TimeSpan.FromMilliseconds(300);
		private TimeSpan elapsedTime;
		private TimeSpan fadeTime = TimeSpan.FromMilliseconds(100);

		private State state;
		#endregion

		#region --Events--
		public event EventHandler StateChanged;
		#endregion
	}
}
