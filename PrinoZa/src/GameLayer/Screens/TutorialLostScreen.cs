/*
 * A game-over screen for the tutorial that adds a centred "Tutorial ended" label and a loss sound
 * to the base screen.
 */
namespace PrinoZa.GameLayer.Screens
{
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Audio;
	using Microsoft.Xna.Framework.Graphics;
	using global::PrinoZa.GameLayer.Controllers;
	using DalviLia.Framework.Forms;
	using DalviLia.Framework.Graphics;
	using DalviLia.Framework.Input.Touch;

	public class TutorialLostScreen : GameOverScreen<TutorialLostController>
	{
		#region --Variables--
		TextBox tutorialEndedTextBox;
		#endregion

		#region --Methods--
		public TutorialLostScreen(TutorialLostController controller, Layer layer)
			:
			base(controller, layer)
		{
			tutorialEndedTextBox = new TextBox(this.ScreenManager);
			// Centre alignment makes the position below the label's midpoint rather than its
			// corner.
			tutorialEndedTextBox.HorizontalAlignment = DalviLia.Framework.Forms.HorizontalAlignment.Center;
			tutorialEndedTextBox.VerticalAlignment = VerticalAlignment.Center;
			tutorialEndedTextBox.Text = "Tutorial ended";
			this.Controls.Add(tutorialEndedTextBox);
		}

		protected override void OnResolutionChanged()
		{
			base.OnResolutionChanged();

			// Placed at half the content width and 40% of the resolution height, and recomputed on
			// each resolution change.
			tutorialEndedTextBox.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.5f, ScreenManager.Resolution.Height * 0.4f);
		}

		protected override void LoadContent()
		{
			base.LoadContent();

			this.tutorialEndedTextBox.Font = this.Game.Content.Load<SpriteFont>("Fonts/Large");
			// Loaded by a path relative to the content root, and stored as a playable instance in
			// the inherited SoundEffect property.
			SoundEffect = Game.Content.Load<SoundEffect>("../Common/Audio/Effects/Lost").CreateInstance();
		}
		#endregion
	}
}
