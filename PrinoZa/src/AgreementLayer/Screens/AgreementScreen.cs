using PrinoZa.AgreementLayer.Controllers;
using PrinoZa.Grid.Views;
using PrinoZa.MenuLayer;
using PrinoZa.MenuLayer.Screens;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Input.Touch;

namespace PrinoZa.AgreementLayer.Screens {
	public class AgreementScreen : ControllerScreen<AgreementController> {
		private Control titleContainer;
		private TextBox titleTextBox;
		private Label agreementTextBox;
		private Control agreeContainer;
		private ButtonItem agreeButton;
		private ScrollBehavior scrollBehavior;
		public AgreementScreen(AgreementController controller, Layer layer) : base(controller, layer) {
			NormalAnimation = new ScreenAnimation(this, false);
			BackstackAnimation = new ScreenAnimation(this, true);
			scrollBehavior = new ScrollBehavior(ScreenManager);
			// The scroll behavior is itself a control. The three blocks below are added to it in
			// the order title, text, agree area, and also to Controls.
			Controls.Add(scrollBehavior);
			// Title
			titleContainer = new Control(ScreenManager);
			scrollBehavior.Add(titleContainer);
			Controls.Add(titleContainer);
			titleTextBox = new TextBox(ScreenManager) {
				HorizontalAlignment = HorizontalAlignment.Center,
				Text = "Terms of Service"
			};
			titleContainer.Controls.Add(titleTextBox);
			// About
			agreementTextBox = new Label() {
				Text = AgreementController.AgreementText,
			};
			scrollBehavior.Add(agreementTextBox);
			Controls.Add(agreementTextBox);
			// Agree
			agreeContainer = new Control(ScreenManager);
			scrollBehavior.Add(agreeContainer);
			Controls.Add(agreeContainer);
			// Agree Button
			agreeButton = new ButtonItem {
				HorizontalAlignment = HorizontalAlignment.Center,
				Label = "I agree",
				FillColor = ColorCollection.GetBackgroundColor(0)
			};
			// Enables tapping on the button. The handler passes the tap to the controller, which
			// records acceptance and switches to the menu layer.
			agreeButton.TapBehavior.Enabled = true;
			agreeButton.Tap += (sender, args) => {
				Controller.OnAgreeSelected();
			};
			agreeContainer.Controls.Add(agreeButton);
			BackPressed += (sender, args) => OnBackPressed();
		}

		protected void OnBackPressed() {
			// Back quits the whole game instead of navigating, so declining has no other path.
			Game.Exit();
		}

		protected override void OnResolutionChanged() {
			base.OnResolutionChanged();
			scrollBehavior.Size = ScreenManager.Resolution;
		}

		public override void Initialize() {
			base.Initialize();
			// Scale is relative to an 800-pixel content width. At 1080 wide it is 1.35, which
			// makes the button 360 by 87.75.
			var scaleFactor = ScreenManager.ContentResolution.Width / 800f;
			scrollBehavior.Spacing = 2 * MenuLayer.Menu.SpacingPixels;
			scrollBehavior.Margin = new Padding((int)(3*MenuLayer.Menu.SpacingPixels), (int)MenuLayer.Menu.SpacingPixels, (int)(3*MenuLayer.Menu.SpacingPixels), (int)MenuLayer.Menu.SpacingPixels);
			agreeButton.Size = (Size)new Microsoft.Xna.Framework.Vector2(ScreenManager.ContentResolution.Width / 3f, 65 * scaleFactor);
			agreementTextBox.MaxWidth = 0;
			// Containers take 90% of the content width, and the title and button sit at 45%, the
			// container's midpoint, with center alignment. At 800 wide a container is 720 wide and
			// x is 360.
			titleContainer.Size = new Size((int)(ScreenManager.ContentResolution.Width * 0.9f), titleTextBox.Size.Height);
			agreeContainer.Size = new Size((int)(ScreenManager.ContentResolution.Width * 0.9f), agreeButton.Size.Height);
			// Position
			titleTextBox.Position = new Microsoft.Xna.Framework.Vector2(ScreenManager.ContentResolution.Width * 0.45f, 0);
			agreeButton.Position = new Microsoft.Xna.Framework.Vector2(ScreenManager.ContentResolution.Width * 0.45f, 0);
		}

		protected override void LoadContent() {
			base.LoadContent();
			titleTextBox.Font = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Large");
			agreementTextBox.Font = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Small");
			agreeButton.SpriteFont =
				Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Large");
		}
	}
}
