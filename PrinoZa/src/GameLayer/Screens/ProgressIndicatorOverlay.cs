/*
 * Draws an image pinned to the bottom edge. On each Update, its X position and tint follow the
 * controller's Position, which is a fraction of the screen width. Dragging turns the touch X back
 * into that fraction for OnSeek. Whether it is selectable follows SeekEnabled, which is read again
 * on initialization and on every controller change.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.GameLayer.Controllers;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Input.Touch;

namespace PrinoZa.GameLayer.Screens
{
	public class ProgressIndicatorOverlay : ControllerOverlay<ProgressIndicatorController>
	{
		PictureBox progressIndicatior;

		public ProgressIndicatorOverlay(ProgressIndicatorController controller, Layer layer)
			: base(controller, layer)
		{
			progressIndicatior = new PictureBox (ScreenManager);
			progressIndicatior.HorizontalAlignment = HorizontalAlignment.Center;
			progressIndicatior.VerticalAlignment = VerticalAlignment.Bottom;
			progressIndicatior.FreeDrag += ProgressIndicator_FreeDrag;

			Controls.Add (progressIndicatior);

			InitializedChanged += Controller_PropertyChanged;
			Controller.PropertyChanged += Controller_PropertyChanged;
		}

		void ProgressIndicator_FreeDrag (object sender, GestureEventArgs e)
		{
			// Divides the touch X by the screen width. For example, X 240 on a 480-wide screen
			// gives 0.5, the same scale that Update multiplies back.
			var x = e.Gesture.Position.X / ScreenManager.Resolution.Width;
			Controller.OnSeek (x);
		}

		void Controller_PropertyChanged (object sender, EventArgs e)
		{
			// Called on both initialization and controller changes, so the initial SeekEnabled
			// value is applied even if the controller never raises a change.
			this.progressIndicatior.Selectable = Controller.SeekEnabled;
		}

		protected override void LoadContent()
		{
			base.LoadContent ();
			progressIndicatior.BackgroundImage = new Sprite (Game.Content.Load<Texture2D> ("GameScreen/Common/ProgressIndicator"));
		}

		public override void Update(GameTime gameTime)
		{
			base.Update (gameTime);
			// Visibility is read from the controller every frame rather than pushed by an event.
			Visible = Controller.Visible;

			var x = Controller.Position;
			// The fraction scales to pixels, so Position 0.25 on an 800-wide screen gives X 200. Y
			// is the full screen height, which matches the Bottom alignment set in the
			// constructor.
			progressIndicatior.Position = new Vector2(x * ScreenManager.Resolution.Width, ScreenManager.Resolution.Height);

			// The tint uses the same fraction, so the colour moves along the gradient as the
			// indicator moves.
			progressIndicatior.TintColor = ColorCollection.GetGradientColor (x);
		}
	}
}
