/*
 * Draws the loading overlay: a black panel centred on screen with a coloured title strip, the
 * message text, and a spinning image with a percentage over it. A bottom slot holds either a
 * cancel button or a long-load note. The screen mirrors LoadingScreenController, refreshing every
 * control on each PropertyChanged through the dispatcher's Update queue, then navigating in or
 * back out to match the controller's Visible flag. Initialize sets the sizes, scaled from an
 * 800-pixel-wide content resolution, and the panel is centred vertically whenever the resolution
 * changes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.Grid.Views;
using PrinoZa.MenuLayer;
using PrinoZa.ModalLayer.Controllers;
using System;
using DalviLia.Framework;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Threading;

namespace PrinoZa.ModalLayer.Screens
{
	public class LoadingScreen : FadeScreen<LoadingScreenController>
	{
		/// <summary>
		/// Time for each 45-degree step of the spinner.
		/// </summary>
		public static readonly TimeSpan RotateDuration = TimeSpan.FromMilliseconds(60);

		/// <summary>
		/// Fraction of RotateDuration elapsed since the last spinner step.
		/// </summary>
		private float interpolation;
		private Bar background;
		private Bar titleBackground;
		private TextBox textBox;
		private StringBox progressBox;
		private PictureBox pictureBox;
		private ButtonItem cancelButton;
		private Label longLoadTextBox;

		public LoadingScreen(LoadingScreenController controller, Layer layer)
			: base(controller, layer)
		{
			NormalAnimation = new FadeAnimation(this, false);
			BackstackAnimation = new FadeAnimation(this, true);

			// The panel is centred horizontally; its top edge is placed in OnResolutionChanged.
			// Everything else sits on the panel.
			background = new Bar(ScreenManager);
			background.TintColor = Color.Black;
			background.HorizontalAlignment = HorizontalAlignment.Center;
			Controls.Add(background);

			titleBackground = new Bar(ScreenManager);
			titleBackground.TintColor = ColorCollection.LoadingColor;
			background.Controls.Add(titleBackground);

			textBox = new TextBox(ScreenManager);
			background.Controls.Add(textBox);

			// The spinner and the percentage are both centred on the same point.
			pictureBox = new PictureBox(ScreenManager);
			pictureBox.HorizontalAlignment = HorizontalAlignment.Center;
			pictureBox.VerticalAlignment = VerticalAlignment.Center;
			background.Controls.Add(pictureBox);

			progressBox = new StringBox(ScreenManager);
			progressBox.HorizontalAlignment = HorizontalAlignment.Center;
			progressBox.VerticalAlignment = VerticalAlignment.Center;
			background.Controls.Add(progressBox);

			// The cancel button and the long-load note share the bottom slot of the panel.
			cancelButton = new ButtonItem();
			cancelButton.VerticalAlignment = VerticalAlignment.Bottom;
			cancelButton.Label = "Cancel";
			cancelButton.FillColor = ColorCollection.ConnectionFailedColor;
			cancelButton.Visible = false;
			cancelButton.Tap += CancelTextBox_Tap;
			background.Controls.Add(cancelButton);

			longLoadTextBox = new Label();
			longLoadTextBox.HorizontalAlignment = HorizontalAlignment.Center;
			longLoadTextBox.VerticalAlignment = VerticalAlignment.Center;
			longLoadTextBox.MaxLines = 2;
			longLoadTextBox.Text = "This may take a while. Please keep the game open.";
			longLoadTextBox.Visible = false;
			background.Controls.Add(longLoadTextBox);

			Controller.PropertyChanged += Controller_PropertyChangedDispatched;
		}

		private void CancelTextBox_Tap(object sender, EventArgs e)
		{
			Controller.OnCancel();
		}

		/// <summary>
		/// Horizontal centring comes from the panel's alignment, and y is half the screen height
		/// less half the panel height. A 480-pixel-high screen and a 250-pixel panel put the top
		/// edge at 115.
		/// </summary>
		protected override void OnResolutionChanged()
		{
			base.OnResolutionChanged();

			background.Position = new Vector2(
				ScreenManager.Resolution.Width * 0.5f,
				ScreenManager.Resolution.Height * 0.5f - background.Size.Height / 2);
		}

		public override void Initialize()
		{
			base.Initialize();

			// The scale is 1 at 800 pixels of content width, and at 1600 the panel becomes 820 by
			// 500.
			float scale = ScreenManager.ContentResolution.Width / 800f;
			background.Size = new Vector2(410 * scale, 250 * scale);
			titleBackground.Size = new Vector2((int)(background.Size.Width - 2 * Menu.MarginPixels), 50 * scale);
			titleBackground.Position = new Vector2(Menu.MarginPixels, Menu.MarginPixels);
			textBox.Position = new Vector2(Menu.SpacingPixels, Menu.SpacingPixels);
			pictureBox.Position = new Vector2(background.Size.Width * 0.5f, 125 * scale);
			progressBox.Position = pictureBox.Position;

			cancelButton.Position = new Vector2(Menu.MarginPixels, background.Size.Height - Menu.MarginPixels);
			cancelButton.Size = new Vector2(background.Size.Width - 2 * Menu.MarginPixels, 50 * scale);
			// The note is centred on the middle of the cancel button's slot, so either one can
			// fill that slot.
			longLoadTextBox.Position = new Vector2(background.Size.Width / 2, background.Size.Height - Menu.MarginPixels - cancelButton.Size.Height / 2);
			longLoadTextBox.MaxWidth = (int)(background.Size.Width - 2 * Menu.MarginPixels);
		}

		protected override void LoadContent()
		{
			base.LoadContent();

			textBox.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
			progressBox.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
			longLoadTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Small");
			pictureBox.BackgroundImage = new Sprite(Game.Content.Load<Texture2D>("Menu/Common/LoadingLarge"));
		}

		/// <summary>
		/// A progress of 0 shows no text rather than 0%, while 42 shows 42%.
		/// </summary>
		private void LoadingScreenController_PropertyChanged()
		{
			textBox.Text = Controller.Text;
			if (Controller.Progress == 0)
			{
				progressBox.String.Clear();
			}
			else
			{
				progressBox.String.Replace((long)Controller.Progress);
				progressBox.String.Concat('%');
			}
			cancelButton.Visible = Controller.CancelCallback != null;
			// The note gives way to the cancel button when both apply.
			longLoadTextBox.Visible = Controller.LongLoad && !cancelButton.Visible;

			float scale = ScreenManager.ContentResolution.Width / 800f;
			// The panel is 250 units tall when the bottom slot is in use and 200 otherwise, scaled
			// the same way as in Initialize.
			background.Size = new Vector2(background.Size.Width, (cancelButton.Visible || longLoadTextBox.Visible ? 250 : 200) * scale);

			// Runs on every property change, not only on changes to Visible.
			if (Controller.Visible)
			{
				Navigate();
			}
			else
			{
				NavigatePrevious();
			}
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			// Any amount above 1 is dropped at each step. At 60 frames per second a frame adds
			// about 0.28, so the spinner steps every fourth frame, about every 67 ms, and turns
			// fully in eight steps.
			this.interpolation += gameTime.ElapsedGameTime.Ticks / (float)RotateDuration.Ticks;
			if (this.interpolation > 1)
			{
				this.pictureBox.Rotation += (float)Math.PI / 4;
				this.interpolation = 0;
			}
		}

		private void Controller_PropertyChanged(object sender, EventArgs args)
		{
			LoadingScreenController_PropertyChanged();
		}

		private void Controller_PropertyChangedDispatched(object sender, EventArgs args)
		{
			Dispatcher.BeginInvoke(DispatcherType.Update, new Action(LoadingScreenController_PropertyChanged));
		}
	}
}
