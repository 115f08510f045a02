/*
 * A game-over screen for a finished tutorial. It shows two centred lines of text, loads a cheer
 * sound effect and marks the user's tutorial as completed before running the base results
 * sequence.
 */
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.GameLayer.Controllers;
using DalviLia.Framework.Forms;

namespace PrinoZa.GameLayer.Screens
{
	public class TutorialWonScreen : GameOverScreen<TutorialWonController>
	{
		private TextBox tutorialCompleteTextBox;

		private TextBox congratulationsTextBox;

		public TutorialWonScreen(TutorialWonController controller, Layer layer)
			: base(controller, layer)
		{
			tutorialCompleteTextBox = new TextBox(base.ScreenManager);
			tutorialCompleteTextBox.HorizontalAlignment = HorizontalAlignment.Center;
			tutorialCompleteTextBox.VerticalAlignment = VerticalAlignment.Center;
			tutorialCompleteTextBox.Text = "Tutorial complete";
			base.Controls.Add(tutorialCompleteTextBox);
			congratulationsTextBox = new TextBox(base.ScreenManager);
			congratulationsTextBox.HorizontalAlignment = HorizontalAlignment.Center;
			congratulationsTextBox.VerticalAlignment = VerticalAlignment.Center;
			congratulationsTextBox.Text = "Congratulations!";
			base.Controls.Add(congratulationsTextBox);
		}

		public override async Task ShowResults()
		{
			// The flag is set before the base sequence is awaited, so it is recorded as soon as
			// results begin.
			base.Controller.Menu.User.PlayTutorialCompleted = true;
			await base.ShowResults();
		}

		protected override void OnResolutionChanged()
		{
			base.OnResolutionChanged();
			// X uses the content resolution's width and Y the screen resolution's height. The two
			// lines sit 40% and 50% of the way down the screen.
			tutorialCompleteTextBox.Position = new Vector2((float)base.ScreenManager.ContentResolution.Width * 0.5f, base.ScreenManager.Resolution.Height * 0.4f);
			congratulationsTextBox.Position = new Vector2((float)base.ScreenManager.ContentResolution.Width * 0.5f, base.ScreenManager.Resolution.Height * 0.5f);
		}

		protected override void LoadContent()
		{
			base.LoadContent();
			tutorialCompleteTextBox.Font = base.Game.Content.Load<SpriteFont>("Fonts/Large");
			congratulationsTextBox.Font = base.Game.Content.Load<SpriteFont>("Fonts/Medium");
			// The path steps out of the content root into a common audio folder. A playable
			// instance is stored on the base screen.
			base.SoundEffect = base.Game.Content.Load<SoundEffect>("../Common/Audio/Effects/Cheer").CreateInstance();
		}
	}
}
