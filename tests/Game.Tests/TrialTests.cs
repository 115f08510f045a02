/*
 * Plays a trial sheet and checks that it interrupts the run with a purchase prompt, pausing the
 * game, and that declining stops the run. The test first gives the user 5 coins on the server and
 * checks in, so the client knows it cannot cover the price. It then plays the sheet and waits for
 * the prompt. Dispose returns to the menu for the next test.
 */
using System;
using PrinoZa.Entities;
using PrinoZa.GameScreen;
using Xunit;

namespace Game.Tests
{
    /// <summary>A trial sheet (the first minute of a sheet not bought yet) during a run.</summary>
    [Collection("Game")]
    public class TrialTests : IDisposable
    {
        private readonly GameFixture fixture;

        public TrialTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        public void Dispose()
        {
            fixture.Do(fixture.BackToMenu);
        }

        [Fact]
        public void ATrialSheetAsksForCoinsAtItsEnd()
        {
            fixture.Do(() =>
            {
                var song = GameFixture.Song("Silence8", 8);
                // Loading the saved sheet with true yields a trial, as the assertion below checks.
                var trial = Sheet.Load(Sheets.Drums(false, 1.0, 1.5).Save(), true);
                var description = new SheetDescription(song, TimeSpan.Zero, "Someone") { Sheet = trial };
                var game = fixture.Game;
                var box = fixture.PrinoZa.Modal.MessageBoxController;
                var monetization = fixture.PrinoZa.Menu.Repository.Monetization;
                Assert.True(trial.IsTrial);
                // The player has 5 coins, as the server tells at check-in.
                lock (fixture.Server.State.Lock)
                    fixture.Server.State.GetOrCreateUser(fixture.PrinoZa.Menu.User.Id).Coins = 5;
                // Check-in copies the server's coin count into the client's monetization state.
                Assert.True(fixture.Wait(fixture.PrinoZa.Menu.Repository.CheckIn()));
                Assert.Equal(5, monetization.Coins);
                // The price of 10 is more than the 5 coins held.
                Assert.Equal(10, monetization.GetSheetPrice(description));

                fixture.Play(description, song, GameMode.Playing, Difficulty.Beginner);
                fixture.RunUntil(() => game.GameState == GameState.Playing, 6000);
                fixture.RunUntil(() => box.Visible, 4000);
                // The prompt appears between 1.5 s and 1.8 s, just after the second note at 1.5 s.
                Assert.InRange(fixture.Now.TotalSeconds, 1.5, 1.8);
                Assert.Equal("Download sheet", box.Title);
                // The game pauses behind the prompt, showing the pause menu.
                fixture.RunUntil(() => game.GameState == GameState.Paused, 1000);
                fixture.WaitForScreen(game.PauseMenuScreen);

                // "No": the run ends there.
                box.OnPress(1);
                // Declining ends the run as a stop, which leads to the lost screen.
                fixture.RunUntil(() => game.GameState == GameState.Stopped, 2000);
                fixture.WaitForScreen(game.GameLostScreen);
            });
        }
    }
}
