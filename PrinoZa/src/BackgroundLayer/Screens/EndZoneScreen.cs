/*
 * Draws the backdrop and hosts the feedback controls. On each controller property change the
 * screen loads the named texture, remembers where the backdrop is, and restarts a 350 ms eased
 * move toward the controller's Position, which Update advances every frame. DrawFade paints the
 * backdrop at 65% opacity, scaled by the given screen's transition progress, and fills any space
 * below the image with black.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.BackgroundLayer.Controllers;
using PrinoZa.GameScreen;
using PrinoZa.MenuLayer.Screens;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

namespace PrinoZa.BackgroundLayer.Screens {
	public partial class EndZoneScreen : ControllerScreen<EndZoneController> {
		private static readonly TimeSpan Duration = TimeSpan.FromMilliseconds(350);
		public PictureBox Background { get; private set; }
		// Feedback
		public Interpolation Interpolation { get; private set; }
		public HitFeedback HitFeedback { get; private set; }
		public DrumFeedback DrumFeedback { get; private set; }
		public MissFeedback MissFeedback { get; private set; }
		public HealthFeedback HealthFeedback { get; private set; }
		public StarScoreFeedback StarScoreFeedback { get; private set; }
		public Sweep Sweep { get; private set; }

		private Vector2 previousPosition;
		private float interpolation;

		public EndZoneScreen(EndZoneController controller, Layer layer) : base(controller, layer) {
			NormalAnimation = new ScreenAnimation(this, false);
			BackstackAnimation = new ScreenAnimation(this, true);
			Background = new PictureBox(ScreenManager);
			Controls.Add(Background);
			Interpolation = new Interpolation(ScreenManager.ContentResolution.Width);
			Controls.Add(HitFeedback = new HitFeedback(this));
			Controls.Add(DrumFeedback = new DrumFeedback());
			Controls.Add(MissFeedback = new MissFeedback());
			Controls.Add(HealthFeedback = new HealthFeedback(this));
			Controls.Add(StarScoreFeedback = new StarScoreFeedback());
			Controls.Add(Sweep = new Sweep(HitFeedback));
			Controller.PropertyChanged += EndZoneController_PropertyChanged;
			// The controller picked its first backdrop before this screen listened; it is loaded
			// once the screen is initialized.
			InitializedChanged += EndZoneController_PropertyChanged;
		}

		/// <summary>
		/// This handler runs once per changed property. A switch that alters both asset and
		/// position therefore calls Load again and restarts the move from wherever the backdrop is
		/// at that moment.
		/// </summary>
		private void EndZoneController_PropertyChanged(object sender, EventArgs e) {
			if (Controller.BackgroundAsset != null)
				Background.BackgroundImage = new Sprite(Game.Content.Load<Texture2D>(Controller.BackgroundAsset));
			previousPosition = Background.Position;
			interpolation = 0f;
		}

		private void EndZoneController_PositionChanged(object sender, EventArgs e) {
			Background.Position = Controller.Position;
		}

		public override void Update(GameTime gameTime) {
			base.Update(gameTime);
			// Each step is elapsed ticks over the 350 ms duration. That is about 0.048 per frame
			// at 60 fps, so a move takes roughly 21 frames.
			var delta = (float)gameTime.ElapsedGameTime.Ticks / (float)Duration.Ticks;
			interpolation = MathHelper.Clamp(interpolation + delta, 0, 1f);
			// A Hermite curve from 0 to 1 with start tangent 1 and end tangent 0 eases out. At t =
			// 0.5 it gives 0.625, and at t = 1 the backdrop lands exactly on Controller.Position.
			var value = MathHelper.Hermite(0f, 1f, 1f, 0f, interpolation);
			Background.Position = Controller.Position * value + (1 - value) * previousPosition;
		}

		public void DrawFade(Screen screen) {
			if (Background.BackgroundImage != null) {
				var fade = 1f;
				// A backstack transition takes precedence over a normal one. When neither is
				// appearing or disappearing, the fade stays at 1.
				if (screen.BackstackAnimation.State == State.Appearing || screen.BackstackAnimation.State == State.Disappearing)
					fade = screen.BackstackAnimation.Interpolation;
				else if (screen.NormalAnimation.State == State.Appearing || screen.NormalAnimation.State == State.Disappearing)
					fade = screen.NormalAnimation.Interpolation;
				var normalPositionOrigin = (Background.Origin - new Vector2(Background.Margin.Left, Background.Margin.Top));
				SpriteBatch.Draw(Background.GlobalTransform, Background.BackgroundImage, Background.Position, null, Background.Color * 0.65f * fade, Background.Rotation, normalPositionOrigin, Background.Scale, SpriteEffects.None, 0f);
				// This is the screen y of the image's bottom edge. An image 1280 high placed at
				// -320 with no origin offset ends at 960, and on a 1280-high screen the 320 pixels
				// below it get the black bar.
				var scaledHeight = (Background.Position.Y - normalPositionOrigin.Y + Background.BackgroundImage.Height);
				var remaining = ScreenManager.Resolution.Height - scaledHeight;
				if (remaining > 0)
					SpriteBatch.Draw(Background.GlobalTransform, Bar.Texture, new Vector2(0, scaledHeight), new Rectangle(0, 0, ScreenManager.Resolution.Width, (int) remaining), Color.Black*0.65f*fade, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
			}
		}
	}
}
