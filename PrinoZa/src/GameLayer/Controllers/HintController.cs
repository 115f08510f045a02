/*
 * Supplies gameplay hints shown during the countdown before a non-tutorial sheet starts. Visible
 * is recomputed on every game state change, and GetText rotates through a fixed hint list.
 */
using System;
using System.Collections.Generic;
using PrinoZa.GameScreen;
using PrinoZa.MenuLayer.Controllers;

namespace PrinoZa.GameLayer.Controllers
{
    public class HintController : InterfaceController<Game>
    {
        private List<string> texts;
        private int nextText;
        private static readonly Random random = new Random();

        private bool visible;

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    OnPropertyChanged();
                }
            }
        }

        public HintController(Game parent) : base(parent)
        {
            texts = new List<string>
            {
                "If the notes are not in sync with the song, pause the game and choose Calibrate to adjust the sheet",
                "To achieve maximum score, make sure to use Star Score efficiently",
                "Star Score is used best when activated before a complex part of the song with a high multiplier",
                "Consecutive note hits increase the score for each note hit, up to four times",
                "When you miss a note, your multiplier is reset to 1"
            };

            Game.GameStateChanged += Game_GameStateChanged;
        }

        private void Game_GameStateChanged(object sender, EventArgs e)
        {
            // True only in the countdown state with a loaded sheet that is not a tutorial.
            Visible = Game.GameState == GameState.Countdown && Game.SheetDescription != null &&
                      !Game.SheetDescription.IsTutorial;
        }

        public string GetText()
        {
            var text = texts[nextText];
            // Advances by a random step from 1 to Count-1, so the same hint never appears twice in
            // a row. With five hints, index 3 and a step of 4 give (3+4)%5 = 2.
            nextText = (nextText + random.Next(1, texts.Count))%texts.Count;
            return text;
        }
    }
}
