/*
 * Shows the won-game result as a star row, a notes-hit percentage that counts up, a one-line
 * artist and title, and a longest-combo line that fades in. ShowResults resets the count and hides
 * the stars and the combo line. It then awaits the base screen's reveal, followed by the star
 * sequence for the controller's star count. Update drives the count-up and then the fade.
 * Controller property changes are queued onto the update dispatcher to rebuild the text.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PrinoZa.Entities;
using PrinoZa.GameLayer.Controllers;
using PrinoZa.GameLayer.Screens.GameWon;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Threading;

namespace PrinoZa.GameLayer.Screens
{
    public class GameWonScreen : GameOverScreen<GameWonController>
    {
        private float lastPercent;
        private StarDisplay starDisplay;
        private TextBox notesHitTextBox;
        private Label songTextBox;
        private TextBox maxComboTextBox;

        public GameWonScreen(GameWonController controller, Layer layer)
            : base(controller, layer)
        {
            starDisplay = new StarDisplay(ScreenManager);
            starDisplay.HorizontalAlignment = HorizontalAlignment.Center;
            starDisplay.VerticalAlignment = VerticalAlignment.Center;
            Controls.Add(starDisplay);

            notesHitTextBox = new TextBox(ScreenManager);
            notesHitTextBox.HorizontalAlignment = HorizontalAlignment.Center;
            notesHitTextBox.VerticalAlignment = VerticalAlignment.Center;
            Controls.Add(notesHitTextBox);

            songTextBox = new Label();
            songTextBox.MaxLines = 1;
            songTextBox.HorizontalAlignment = HorizontalAlignment.Center;
            songTextBox.VerticalAlignment = VerticalAlignment.Center;
            Controls.Add(songTextBox);

            maxComboTextBox = new TextBox(ScreenManager);
            maxComboTextBox.HorizontalAlignment = HorizontalAlignment.Center;
            maxComboTextBox.VerticalAlignment = VerticalAlignment.Center;
            Controls.Add(maxComboTextBox);

            Controller.PropertyChanged += (sender, args) => Dispatcher.BeginInvoke(DispatcherType.Update, Controller_PropertyChanged);
        }

        private void Controller_PropertyChanged()
        {
            // Uses the animated lastPercent rather than the controller's hit rate, so a property
            // change mid-count does not make the text jump to the final value.
            notesHitTextBox.Text = ((int)lastPercent) + "% notes hit on " + Controller.Difficulty.GetName();
            maxComboTextBox.Text = "Longest combo: " + Controller.MaxCombo;
            songTextBox.Text = Controller.SongDescription.Artist + " - " + Controller.SongDescription.Title;
        }

        public override async Task ShowResults()
        {
            lastPercent = 0;
            maxComboTextBox.Opacity = 0;
            // Resetting before awaiting the base makes each showing restart the count-up from 0
            // with the stars and the combo line hidden.
            starDisplay.Hide();

            await base.ShowResults();

            await starDisplay.Show(Controller.StarCount);
        }

        protected override void OnResolutionChanged()
        {
            base.OnResolutionChanged();

            notesHitTextBox.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.5f, ScreenManager.Resolution.Height * 0.34f);
            songTextBox.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.5f, notesHitTextBox.Position.Y + ScreenManager.ContentResolution.Height * 0.08f);
            maxComboTextBox.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.5f, songTextBox.Position.Y + ScreenManager.ContentResolution.Height * 0.07f);

            // The stars sit halfway between the top and the notes line. With a 720-pixel height,
            // the notes line is at 244.8 and the stars are at 122.4.
            starDisplay.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.5f, notesHitTextBox.Position.Y / 2);
        }

        public override void Initialize()
        {
            base.Initialize();

            songTextBox.MaxWidth = (int)(ScreenManager.ContentResolution.Width * 0.95f);
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            notesHitTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Large");
            songTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
            maxComboTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");

            SoundEffect = Game.Content.Load<SoundEffect>("../Common/Audio/Effects/Cheer").CreateInstance();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (lastPercent < Controller.HitRatePercent)
            {
                // Counts up one percent per 25 ms, which is 40 percent a second, so 87% takes
                // about 2.2 seconds. The check that follows clamps the last step so the count
                // never overshoots.
                lastPercent += (float)gameTime.ElapsedGameTime.TotalMilliseconds / 25;

                if (lastPercent > Controller.HitRatePercent)
                    lastPercent = Controller.HitRatePercent;

                notesHitTextBox.Text = ((int)lastPercent) + "% notes hit on " + Controller.Difficulty.GetName();
            }
            else if (maxComboTextBox.Opacity < 1)
            {
                // Once the count has reached the hit rate, the combo line fades in at one unit of
                // opacity per second, so it takes about one second from 0.
                maxComboTextBox.Opacity += (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
        }
    }
}
