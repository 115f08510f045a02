/*
 * Builds a pause menu with Quit, Restart, Calibrate and Resume buttons and a centred "Paused"
 * caption, and forwards each selection to the matching controller handler. The constructor creates
 * the button models with labels and colours, but their icons, the caption font and the sound are
 * set only in LoadContent. Tapping the caption or pressing back does the same as Resume. Show
 * plays the pause sound, if it has loaded, and then navigates to this screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input.Touch;
using PrinoZa.GameLayer.Controllers;
using PrinoZa.Grid.Controllers;
using PrinoZa.Grid.Models;
using PrinoZa.MenuLayer.Screens;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Input.Touch;

namespace PrinoZa.GameLayer.Screens
{
	public class PauseMenuScreen : GameMenuScreen<PauseMenuController>
	{
		private TextBox pausedTextBox;
		private OneLineItemModel button1Model;
		private OneLineItemModel button2Model;
		private OneLineItemModel button3Model;
		private OneLineItemModel button4Model;
		/// <summary>
		/// Created in LoadContent and null until then. Show checks for that.
		/// </summary>
		private SoundEffectInstance sound;

		public PauseMenuScreen(PauseMenuController controller, Layer layer) : base(controller, layer)
		{
			// Each model starts with a null icon. LoadContent replaces it with a sprite, so a
			// button drawn before content loads has no icon.
			button1Model = new OneLineItemModel (null, "Quit", ColorCollection.GetBackgroundColor (0));
			this.Button1Controller.Model = button1Model;
			this.Button1Controller.Selected += (sender, args) => {
				this.Controller.OnQuitSelected();
			};

			button2Model = new OneLineItemModel (null, "Restart", ColorCollection.GetBackgroundColor (1));
			this.Button2Controller.Model = button2Model;
			this.Button2Controller.Selected += (sender, args) => {
				this.Controller.OnRestartSelected();
			};

			button3Model = new OneLineItemModel (null, "Calibrate", ColorCollection.GetBackgroundColor (10));
			this.Button3Controller.Model = button3Model;
			this.Button3Controller.Selected += (sender, args) => {
				this.Controller.OnCalibrateSelected();
			};

			button4Model = new OneLineItemModel (null, "Resume", ColorCollection.GetBackgroundColor (5));
			this.Button4Controller.Model = button4Model;
			this.Button4Controller.Selected += (sender, args) => {
				this.Controller.OnResumeSelected();
			};

			this.pausedTextBox = new TextBox (ScreenManager);
			// The caption is made selectable, as the rating stars and the progress indicator are,
			// so that it can take the Tap handled below.
			this.pausedTextBox.Selectable = true;
			this.pausedTextBox.HorizontalAlignment = HorizontalAlignment.Center;
			this.pausedTextBox.VerticalAlignment = VerticalAlignment.Center;
			this.pausedTextBox.Text = "Paused";
			// Tapping the caption resumes, the same as the Resume button and OnBackPressed.
			this.pausedTextBox.Tap += (object sender, DalviLia.Framework.Input.Touch.GestureEventArgs args) => {
				this.Controller.OnResumeSelected();
			};
			this.Controls.Add (this.pausedTextBox);
		}

		protected override void OnBackPressed()
		{
			this.Controller.OnResumeSelected ();
		}

		protected override void OnResolutionChanged()
		{
			base.OnResolutionChanged ();
			// Runs again on every resolution change. X is half the content width and Y is 42% of
			// the screen height. For example, a content width of 800 and a height of 480 place the
			// caption at (400, 201.6).
			pausedTextBox.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.5f, ScreenManager.Resolution.Height * 0.42f);
		}

		protected override void LoadContent()
		{
			base.LoadContent ();
			pausedTextBox.Font = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont> ("Fonts/Large");
			// Keeps one instance of the effect for Show to play, instead of creating one on each
			// call.
			sound = Game.Content.Load<SoundEffect> ("../Common/Audio/Effects/Scratch").CreateInstance ();

			button1Model.Icon = new DalviLia.Framework.Graphics.Sprite (Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D> ("GameScreen/Common/QuitIcon"));
			button2Model.Icon = new DalviLia.Framework.Graphics.Sprite (Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D> ("GameScreen/Common/RestartIcon"));
			button3Model.Icon = new DalviLia.Framework.Graphics.Sprite (Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D> ("GameScreen/PauseMenu/CalibrateIcon"));
			button4Model.Icon = new DalviLia.Framework.Graphics.Sprite (Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D> ("GameScreen/Common/ResumeIcon"));
		}

		public void Show()
		{
			if (sound != null)
			{
				sound.Play ();
			}

			// The sound is started before navigation, so it plays while the screen comes in.
			Navigate ();
		}
	}
}
