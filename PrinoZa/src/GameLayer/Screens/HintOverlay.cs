/*
 * Shows a hint as a half-transparent black band across the middle of the screen, with an icon on
 * the left and up to three lines of text beside it. The controller's PropertyChanged event drives
 * the overlay: it navigates in when the controller is visible and navigates back otherwise. The
 * hint text is read from the controller on each navigation in. Band and child sizes come from the
 * content resolution in Initialize, while the band's vertical position follows the actual
 * resolution.
 */
using Microsoft.Xna.Framework;
using PrinoZa.GameLayer.Controllers;
using PrinoZa.MenuLayer;
using System;
using DalviLia.Framework;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

namespace PrinoZa.GameLayer.Screens
{
	public class HintOverlay : ControllerOverlay<HintController>
	{
		Bar background;
		PictureBox icon;
		Label label;

		public HintOverlay(HintController controller, Layer layer)
			: base(controller, layer)
		{
			NormalAnimation = new FadeAnimation(this, false) { InDuration = TimeSpan.FromMilliseconds(350), OutDuration = TimeSpan.FromMilliseconds(350) };
			BackstackAnimation = new FadeAnimation(this, true) { InDuration = TimeSpan.FromMilliseconds(350), OutDuration = TimeSpan.FromMilliseconds(350) };

			background = new Bar(ScreenManager)
			{
				TintColor = new Color(0, 0, 0, 128),
				VerticalAlignment = VerticalAlignment.Center
			};
			Controls.Add(background);

			icon = new PictureBox(ScreenManager)
			{
				HorizontalAlignment = HorizontalAlignment.Center,
				VerticalAlignment = VerticalAlignment.Center
			};
			background.Controls.Add(icon);

			label = new Label()
			{
				MaxLines = 3,
				VerticalAlignment = VerticalAlignment.Center
			};
			background.Controls.Add(label);

			// Any property change toggles navigation, whichever property changed; only Visible is
			// consulted.
			Controller.PropertyChanged += Controller_PropertyChanged;
		}

		private void Controller_PropertyChanged(object sender, EventArgs e)
		{
			if (Controller.Visible)
				Navigate();
			else
				NavigatePrevious();
		}

		public override void OnNavigatingTo()
		{
			base.OnNavigatingTo();
			// The label text is only set here, so the text shown is the one the controller returns
			// when navigation starts.
			label.Text = Controller.GetText();
		}

		protected override void OnResolutionChanged()
		{
			base.OnResolutionChanged();
			// The band is vertically center-aligned, so a y of half the screen height places it
			// mid-screen.
			background.Position = new Vector2(0, ScreenManager.Resolution.Height / 2f);
		}

		public override void Initialize()
		{
			base.Initialize();
			// With an 800x480 content resolution the band is 800x80, the icon sits at (40,40) in
			// the left 80x80 square, and the label starts at x=80 with a MaxWidth of 720 minus the
			// menu spacing.
			background.Size = new Size(ScreenManager.ContentResolution.Width, ScreenManager.ContentResolution.Height / 6);
			icon.Position = new Vector2(background.Size.Height / 2f);
			label.Position = new Vector2(background.Size.Height, background.Size.Height / 2f);
			label.MaxWidth = background.Size.Width - background.Size.Height - (int)Menu.SpacingPixels;
		}

		protected override void LoadContent()
		{
			base.LoadContent();
			icon.BackgroundImage = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Toast/Hint"));
			label.Font = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Small");
		}
	}
}
