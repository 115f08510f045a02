/*
 * Runs a short tutorial through the game's own tutorial controller and checks the order of its
 * sections. It records every change of the controller's current section by type name. The first
 * play section gets no hits, so it fails and is repeated. The second time, all three notes are
 * hit, which ends the tutorial, shows the won screen and marks the tutorial as completed for the
 * user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrinoZa.Entities;
using PrinoZa.GameScreen;
using PrinoZa.Tutorials.Section;
using PrinoZa.Tutorials.Sheet;
using Xunit;

namespace Game.Tests
{
    /// <summary>A tutorial of one player's turn, run by the game's tutorial controller and overlay.</summary>
    [Collection("Game")]
    public class TutorialTests : IDisposable
    {
        /// <summary>
        /// Three drum notes at 3.5, 4.0 and 4.5 s, played in a welcome section and then a play
        /// section that runs from 0.5 s to 5.0 s.
        /// </summary>
        private sealed class ShortTutorial : TutorialSheet
        {
            public ShortTutorial()
            {
                Sheets.AddDrums(Sheet, false, 3.5, 4.0, 4.5);
            }

            public override List<Section> GetSections(bool accelerometer)
            {
                return new List<Section>
                {
                    new WelcomeSection(TimeSpan.Zero),
                    new UserPlaySection(Sheets.S(0.5), Sheets.S(5.0), 1.0f, Sheet)
                };
            }
        }

        private readonly GameFixture fixture;

        public TutorialTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Each test returns the shared game to the menu, so the next test in the "Game" collection
        /// starts from there.
        /// </summary>
        public void Dispose()
        {
            fixture.Do(fixture.BackToMenu);
        }

        [Fact]
        public void ASectionRepeatsOnTooFewHitsAndPassesOnEnough()
        {
            fixture.Do(() =>
            {
                var song = GameFixture.Song("Silence8", 8);
                var tutorial = new ShortTutorial();
                var game = fixture.Game;
                var sections = new List<string>();
                // A null current section is recorded as "-", which marks the end of the tutorial
                // in the expected sequence.
                EventHandler changed = (s, e) => sections.Add(game.TutorialController.CurrentSection == null ? "-" : game.TutorialController.CurrentSection.GetType().Name);
                game.TutorialController.CurrentSectionChanged += changed;
                try
                {
                    // Cleared first, so the check at the end proves that this run set the flag.
                    fixture.PrinoZa.Menu.User.PlayTutorialCompleted = false;
                    fixture.Play(tutorial, song, GameMode.Playing, Difficulty.Expert);
                    // The player's own pause in a play section brings the pause menu.
                    fixture.RunUntil(() => game.GameState == GameState.Playing && fixture.Now > Sheets.S(1.0), 6000);
                    game.Pause();
                    fixture.WaitForScreen(game.PauseMenuScreen);
                    game.PauseMenuController.OnResumeSelected();
                    // No note was hit in the first pass, so the play section gives way to a failed
                    // section.
                    fixture.RunUntil(() => sections.Contains("FailedSection"), 12000);
                    // The tutorial's own pause leaves its overlay in charge.
                    fixture.RunFor(500);
                    Assert.Equal(GameState.Paused, game.GameState);
                    Assert.Null(game.PauseMenuScreen.Layer.Current);
                    // The failed section hands back to the play section, so its name appears a
                    // second time.
                    fixture.RunUntil(() => sections.Count(s => s == "UserPlaySection") == 2, 4000);

                    // One press at each note time passed to AddDrums, so three hits in all.
                    foreach (var time in new[] { 3.5, 4.0, 4.5 })
                        fixture.Hold(0, Sheets.S(time), Sheets.S(time));
                    fixture.RunUntil(() => game.TutorialController.CurrentSection == null, 2000);
                    Assert.Equal(3, game.ScoreSystemController.HitCount);

                    fixture.RunUntil(() => game.GameState == GameState.Ended, 5000);
                    fixture.WaitForScreen(game.TutorialWonScreen);
                    Assert.True(fixture.PrinoZa.Menu.User.PlayTutorialCompleted);
                    Assert.Equal(new[] { "WelcomeSection", "UserPlaySection", "FailedSection", "UserPlaySection", "-" }, sections);
                }
                finally
                {
                    // The handler is removed even when an assertion fails, because the game
                    // outlives the test.
                    game.TutorialController.CurrentSectionChanged -= changed;
                }
            });
        }
    }
}
