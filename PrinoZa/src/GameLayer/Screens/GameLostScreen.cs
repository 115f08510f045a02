/*
 * Shows the lost-game result as a large "Game over" heading, a one-line artist and title, and a
 * completion line, stacked down the middle of the screen. The controls are built in the
 * constructor, get their fonts and the lost sound in LoadContent, and are placed in
 * OnResolutionChanged. Their text comes from the controller.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PrinoZa.Entities;
using PrinoZa.GameLayer.Controllers;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Threading;

namespace PrinoZa.GameLayer.Screens
{
    public class GameLostScreen : GameOverScreen<GameLostController>
    {
        private TextBox gameOverTextBox;
        private Label songTextBox;
        private TextBox completedTextBox;

        public GameLostScreen(GameLostController controller, Layer layer)
            : base(controller, layer)
        {
            gameOverTextBox = new TextBox(ScreenManager);
            gameOverTextBox.HorizontalAlignment = HorizontalAlignment.Center;
            gameOverTextBox.VerticalAlignment = VerticalAlignment.Center;
            gameOverTextBox.Text = "Game over";
            Controls.Add(gameOverTextBox);

            songTextBox = new Label();
            songTextBox.MaxLines = 1;
            songTextBox.HorizontalAlignment = HorizontalAlignment.Center;
            songTextBox.VerticalAlignment = VerticalAlignment.Center;
            Controls.Add(songTextBox);

            completedTextBox = new TextBox(ScreenManager);
            completedTextBox.HorizontalAlignment = HorizontalAlignment.Center;
            completedTextBox.VerticalAlignment = VerticalAlignment.Center;
            Controls.Add(completedTextBox);

            // The handler is queued with BeginInvoke on the update dispatcher instead of running
            // inside the event. It ignores which property changed, so every change rebuilds both
            // text lines from the controller's current values.
            Controller.PropertyChanged += (sender, args) => Dispatcher.BeginInvoke(DispatcherType.Update, Controller_PropertyChanged);
        }

        private void Controller_PropertyChanged()
        {
            // Produces text such as "Completed 80% on " followed by the difficulty's GetName
            // result. The heading is never touched here and keeps its fixed text.
            completedTextBox.Text = "Completed " + Controller.CompletedPercent + "% on " + Controller.Difficulty.GetName();
            songTextBox.Text = Controller.SongDescription.Artist + " - " + Controller.SongDescription.Title;
        }

        public override async Task ShowResults()
        {
            await base.ShowResults();
        }

        protected override void OnResolutionChanged()
        {
            base.OnResolutionChanged();

            // Each line is centred horizontally and placed below the previous one. With a
            // 1080-pixel height for both resolutions, the heading sits at 367.2, the song at 453.6
            // and the completion line at 529.2. The heading's Y comes from Resolution, and the
            // offsets come from ContentResolution.
            gameOverTextBox.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.5f, ScreenManager.Resolution.Height * 0.34f);
            songTextBox.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.5f, gameOverTextBox.Position.Y + ScreenManager.ContentResolution.Height * 0.08f);
            completedTextBox.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.5f, songTextBox.Position.Y + ScreenManager.ContentResolution.Height * 0.07f);
        }

        public override void Initialize()
        {
            base.Initialize();

            // This runs after base.Initialize and limits the single-line song label to 95% of the
            // content width, so long titles stay on screen.
            songTextBox.MaxWidth = (int)(ScreenManager.ContentResolution.Width * 0.95f);
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            gameOverTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Large");
            songTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
            completedTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");

            SoundEffect = Game.Content.Load<SoundEffect>("../Common/Audio/Effects/Lost").CreateInstance();
        }
    }
}
