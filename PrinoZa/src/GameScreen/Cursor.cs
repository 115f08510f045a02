/*
 * Base cursor for the end zone. Setting Pitch places and turns it through the end zone's
 * interpolation. Two copies of the cursor animation react to hits. hitCount is -1 after Stop, 0
 * after Start and at most 3 while hits are pending. When both animations stop, Finished is raised
 * through the update dispatcher, and a cursor that is still white counts as a miss. While active,
 * a fingerprint is drawn just past the cursor, and it fades after Stop.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework.Devices.Sensors;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Threading;

namespace PrinoZa.GameScreen
{
	public abstract class Cursor : UIElement, IReusable
	{
		private float pitch;

		private int hitCount;

		private float fingerprintOpacity;

		private Vector2 fingerprintPosition;

		private Sprite fingerprint;

		private AnimationBox animation1;

		private AnimationBox animation2;

		private Action finished;

		public CursorManager CursorManager
		{
			get;
			private set;
		}

		public float Pitch
		{
			get
			{
				return pitch;
			}
			protected set
			{
				// Pitch is clamped to the range -6 to 6. The fingerprint sits 1.09 of the way from
				// the emitter to the cursor, which places it slightly beyond the cursor.
				pitch = MathHelper.Clamp(value, -6f, 6f);
				Interpolation interpolation = CursorManager.GameScreen.EndZoneScreen.Interpolation;
				double num = interpolation.ToAngle(Pitch);
				base.Position = interpolation.ToPosition(num);
				base.Rotation = interpolation.ToRotation(num);
				fingerprintPosition = Vector2.Lerp(interpolation.Emitter, base.Position, 1.09f);
			}
		}

		public event EventHandler Finished;

		protected Cursor(CursorManager cursorManager)
		{
			CursorManager = cursorManager;
			base.TintColorChanged += Cursor_TintColorChanged;
			animation1 = new AnimationBox(base.ScreenManager);
			animation2 = new AnimationBox(base.ScreenManager);
			finished = delegate
			{
				if (this.Finished != null)
				{
					this.Finished(this, EventArgs.Empty);
				}
			};
			base.Controls.Add(animation1);
			base.Controls.Add(animation2);
		}

		private void Cursor_TintColorChanged(object sender, EventArgs e)
		{
			animation1.TintColor = base.TintColor;
			animation2.TintColor = base.TintColor;
		}

		protected override void LoadContent()
		{
			base.LoadContent();
			animation1.AnimationInstance = base.Game.Content.Load<Animation>("Animations/Cursor").CreateInstance();
			animation2.AnimationInstance = base.Game.Content.Load<Animation>("Animations/Cursor").CreateInstance();
			animation1.AnimationInstance.StateChanged += AnimationInstance_StateChanged;
			animation2.AnimationInstance.StateChanged += AnimationInstance_StateChanged;
			base.Size = animation1.Size;
			// The origin is centred horizontally and 90% down, so position and rotation act near
			// the cursor's base.
			base.Origin = new Vector2((float)base.Size.Width * 0.5f, (float)base.Size.Height * 0.9f);
		}

		private void AnimationInstance_StateChanged(object sender, EventArgs e)
		{
			// While two or more hits are pending, each stop of the first animation uses up one hit
			// and replays it. A count of 3 becomes 2, then 1, and at 1 the animation is not
			// replayed.
			if (hitCount >= 2 && animation1.AnimationInstance.State == AnimationState.Stopped)
			{
				hitCount = Math.Max(hitCount - 1, 0);
				animation1.AnimationInstance.Play();
			}
			if (animation1.AnimationInstance.State == AnimationState.Stopped && animation2.AnimationInstance.State == AnimationState.Stopped)
			{
				// Finished is queued on the update dispatcher instead of being raised inside the
				// animation callback.
				base.Dispatcher.BeginInvoke(DispatcherType.Update, finished);
				// Start resets the tint to white and Hit changes it, so white here means no hit
				// was recorded unless the hit colour was itself white.
				if (base.TintColor == Color.White)
				{
					CursorManager.GameScreen.ScoreSystemController.CursorMissed();
				}
			}
		}

		protected virtual void Start()
		{
			hitCount = 0;
			base.TintColor = Color.White;
			fingerprint = new Sprite(base.Game.Content.Load<Texture2D>("GameScreen/Cursor/Fingerprint"));
			animation1.AnimationInstance.Play();
		}

		protected virtual void Stop()
		{
			// A count of -1 stops Hit from counting and lets the fingerprint fade in Draw.
			hitCount = -1;
		}

		public void Hit(Color color)
		{
			base.TintColor = color;
			if (hitCount >= 0)
			{
				hitCount = Math.Min(hitCount + 1, 3);
			}
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			// The second animation starts once the first has passed its middle frame, for example
			// after frame 9 of 20.
			if (hitCount >= 1 && animation2.AnimationInstance.State == AnimationState.Stopped && animation1.AnimationInstance.CurrentFrame > animation1.AnimationInstance.Animation.FrameCount / 2 - 1)
			{
				animation2.AnimationInstance.Play();
			}
		}

		public override void Draw(GameTime gameTime)
		{
			base.Draw(gameTime);
			if (CursorManager.GameScreen.GameMode == GameMode.Playing)
			{
				if (hitCount >= 0)
				{
					fingerprintOpacity = 0.8f;
				}
				else
				{
					// Fades from 0.8 at 8 per second, so it takes about 0.1 s.
					fingerprintOpacity = MathHelper.Clamp(fingerprintOpacity - (float)gameTime.ElapsedGameTime.TotalSeconds * 8f, 0f, 0.8f);
				}
				base.SpriteBatch.Draw(base.GlobalTransform, fingerprint, fingerprintPosition, null, Color.White * fingerprintOpacity, base.Rotation, new Vector2((float)fingerprint.Width, (float)fingerprint.Height) / 2f, base.Scale, SpriteEffects.None, 0f);
			}
		}
	}
}
