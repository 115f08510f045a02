/*
 * Tests what the results screen offers after a won run: rating, the leaderboard and sharing. The
 * private Win helper uploads a two-note sheet through the repository and plays it. It hits both
 * notes and waits for the won screen at a known score. Each test then works from that screen on
 * the game's thread. Dispose returns to the menu for the next test.
 */
using System;
using System.IO;
using System.Linq;
using Android.Content;
using DalviLia.Framework.Forms;
using PrinoZa.Entities;
using PrinoZa.GameScreen;
using PrinoZa.Grid.Views;
using Xunit;

namespace Game.Tests
{
    /// <summary>What the results screen offers after a won run of an uploaded sheet.</summary>
    [Collection("Game")]
    public class ResultsTests : IDisposable
    {
        private readonly GameFixture fixture;

        public ResultsTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        public void Dispose()
        {
            fixture.Do(fixture.BackToMenu);
        }

        /// <summary>Uploads a two-note sheet and wins a run of it, up to the results screen.</summary>
        private SheetDescription Win()
        {
            var song = GameFixture.Song("Silence4", 4);
            var description = new SheetDescription(song) { Sheet = Sheets.Drums(false, 1.0, 2.0) };
            // Wait runs frames until the upload task finishes, so work the upload needs on the
            // game's thread can proceed. Rating and the leaderboard later look the sheet up on the
            // server by its Id.
            Assert.True(fixture.Wait(fixture.PrinoZa.Menu.Repository.UploadSheet(description)));
            Assert.True(description.Uploaded);

            fixture.Play(description, song, GameMode.Playing, Difficulty.Beginner);
            fixture.RunUntil(() => fixture.Game.GameState == GameState.Playing, 6000);
            fixture.Hold(0, Sheets.S(1.0), Sheets.S(1.0));
            fixture.Hold(0, Sheets.S(2.0), Sheets.S(2.0));
            fixture.RunUntil(() => fixture.Game.GameState == GameState.Ended, 6000);
            fixture.WaitForScreen(fixture.Game.GameWonScreen);
            // Two drum hits at 100 each, with no multiplier yet because the run has fewer than ten
            // hits in a row.
            Assert.Equal(200, fixture.Game.GameWonController.Score);
            return description;
        }

        [Fact]
        public void RatingSendsTheChosenStars()
        {
            fixture.Do(() =>
            {
                var description = Win();
                var game = fixture.Game;
                fixture.TapControl(game.GameWonScreen.Button3Controller.View);
                fixture.WaitForScreen(game.RateMenuScreen);
                var dialog = game.RateMenuScreen.Controls.OfType<Bar>().First();
                // Only the selectable pictures count as stars. Tapping stars[3] gives rating 4,
                // that is, index plus one.
                var stars = dialog.Controls.OfType<PictureBox>().Where(p => p.Selectable).ToList();
                var buttons = dialog.Controls.OfType<ButtonItem>().ToList();
                Assert.Equal(5, stars.Count);
                // The second button stays hidden until a star has been chosen.
                Assert.False(buttons[1].Visible);

                fixture.TapControl(stars[3]);
                fixture.RunFor(100);
                Assert.Equal(4, game.RateMenuController.SelectedRating);
                Assert.True(buttons[1].Visible);

                fixture.TapControl(buttons[1]);
                fixture.WaitForScreen(game.GameWonScreen);
                // The server's state keeps ratings per sheet, keyed by user Id.
                var sheet = fixture.Server.State.Sheets[description.Id];
                Assert.Equal(4, sheet.Ratings[fixture.PrinoZa.Menu.User.Id]);
            });
        }

        [Fact]
        public void TheLeaderboardHoldsTheNewScore()
        {
            fixture.Do(() =>
            {
                var description = Win();
                var game = fixture.Game;
                // The leaderboard result arrives asynchronously, so frames are run until it
                // reports a new high score.
                fixture.RunUntil(() => game.GameWonController.LeaderboardResult == LeaderboardResult.NewHighscore, 5000);
                Assert.Equal(200, game.GameWonController.UserEntry.Score);

                game.GameWonController.OnLeaderboardSelected();
                fixture.WaitForScreen(game.LeaderboardScreen);
                var board = fixture.PrinoZa.Menu.LeaderboardBeginnerController;
                // The board's entries load asynchronously and may first be null, so the check
                // waits for the user's own entry.
                fixture.RunUntil(() => board.LeaderboardEntries != null && board.LeaderboardEntries.Any(e => e.UserName == fixture.PrinoZa.Menu.User.Name), 5000);
                Assert.Equal(200, board.LeaderboardEntries.Single(e => e.UserName == fixture.PrinoZa.Menu.User.Name).Score);
            });
        }

        [Fact]
        public void SharingSendsAScreenshotOfTheResults()
        {
            fixture.Do(() =>
            {
                Win();
                // Clearing the recorded intents leaves only those that sharing starts.
                fixture.Activity.Started.Clear();
                fixture.TapControl(fixture.Game.GameWonScreen.Button4Controller.View);

                var shot = Path.Combine(fixture.Activity.FilesDir.AbsolutePath, "shared.jpeg");
                var bytes = File.ReadAllBytes(shot);
                Assert.True(bytes.Length > 1000);
                // The file must be more than a stub and begin with the two bytes every JPEG file
                // starts with.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, bytes.Take(2).ToArray());
                // Either a chooser or a direct send intent is accepted.
                Assert.Contains(fixture.Activity.Started, intent => intent.Action == Intent.ActionChooser || intent.Action == Intent.ActionSend);
            });
        }
    }
}
