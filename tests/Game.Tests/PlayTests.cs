/*
 * Drives whole runs of small sheets on the shared game fixture, from loading through countdown to
 * winning, losing, pausing or calibrating. Each test body runs on the game's thread inside
 * fixture.Do, and Hold and RunUntil advance frames at the real clock's pace. The constructor
 * subscribes to GameStateChanged so that every state the run passes through lands in states.
 * Dispose unsubscribes and returns to the menu, so the next test starts from the same place. Start
 * plays a sheet and waits until notes can be hit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.Entities;
using PrinoZa.GameScreen;
using Xunit;

namespace Game.Tests
{
    /// <summary>Runs of a sheet from the countdown to its end.</summary>
    [Collection("Game")]
    public class PlayTests : IDisposable
    {
        private readonly GameFixture fixture;
        /// <summary>
        /// xUnit creates a new instance for each test, so this list holds only one test's
        /// transitions, in the order the events fire.
        /// </summary>
        private readonly List<GameState> states = new List<GameState>();

        public PlayTests(GameFixture fixture)
        {
            this.fixture = fixture;
            // The subscription is made before any Play call, which is why Loading is the first
            // recorded state.
            fixture.Game.GameStateChanged += Game_GameStateChanged;
        }

        public void Dispose()
        {
            fixture.Game.GameStateChanged -= Game_GameStateChanged;
            // BackToMenu runs frames, so it must go through Do onto the game's thread.
            fixture.Do(fixture.BackToMenu);
        }

        private void Game_GameStateChanged(object sender, EventArgs e)
        {
            states.Add(fixture.Game.GameState);
        }

        private static TimeSpan S(double seconds)
        {
            return TimeSpan.FromSeconds(seconds);
        }

        /// <summary>
        /// Play returns once the load task completes, which leaves the game in Countdown. The wait
        /// then covers the countdown at real pace, hence the 6 s timeout.
        /// </summary>
        private void Start(Sheet sheet, SongDescription song, Difficulty difficulty)
        {
            fixture.Play(new SheetDescription(song) { Sheet = sheet }, song, GameMode.Playing, difficulty);
            fixture.RunUntil(() => fixture.Game.GameState == GameState.Playing, 6000);
        }

        [Fact]
        public void HittingEveryNoteWinsWithScoreComboAndMultiplier()
        {
            fixture.Do(() =>
            {
                var song = GameFixture.Song("Silence8", 8);
                var sheet = new Sheet();
                // Ten drum notes at 0.6, 1.1, …, 5.1 s, all at pitch 0, so Hold(0, …) lands on
                // each one.
                for (int i = 0; i < 10; i++)
                    sheet.Notes.Add(new Note(sheet, NoteType.Drum, false, S(0.6 + 0.5 * i), 0));
                // A guitar line from 5.8 s to 6.2 s. Its point count is read after the run rather
                // than assumed, because the score formula below depends on it.
                var line = new Note(sheet, NoteType.Guitar, false, S(5.8), 0);
                line.Points.Add(new Point(line, true, S(6.2), 0));
                sheet.Notes.Add(line);
                var description = new SheetDescription(song) { Sheet = sheet };
                var score = fixture.Game.ScoreSystemController;

                fixture.Play(description, song, GameMode.Playing, Difficulty.Beginner);
                // Play has already waited out loading, so the run sits in Countdown at this point.
                Assert.Equal(GameState.Countdown, fixture.Game.GameState);
                var countdown = DateTime.UtcNow;
                fixture.RunUntil(() => fixture.Game.GameState == GameState.Playing, 6000);
                // The countdown takes real time, bounded here to between 1.5 s and 5 s.
                Assert.InRange((DateTime.UtcNow - countdown).TotalSeconds, 1.5, 5);

                for (int i = 0; i < 10; i++)
                    fixture.Hold(0, S(0.6 + 0.5 * i), S(0.6 + 0.5 * i));
                Assert.Equal(10, score.Consecutive);
                // Ten hits in a row double the multiplier, and the combo reaches 1000, which is 10
                // hits at 100 each.
                Assert.Equal(2, score.Multiplier);
                Assert.Equal(1000, score.Combo);
                Assert.True(score.Health > 0.5f);

                fixture.Hold(0, S(5.8), S(6.2));
                fixture.RunUntil(() => fixture.Game.GameState == GameState.Ended, 6000);

                int linePoints = line.Points.Count;
                Assert.Equal(11, score.HitCount);
                // Worked example: 10 drums plus the line head give 11 × 100 = 1100, plus 10 for
                // each further line point, all doubled. With 2 points that is (1100 + 10) × 2 =
                // 2220.
                Assert.Equal((1100 + 10 * (linePoints - 1)) * 2, score.Score);
                // A clean run never passes through Paused or Stopped.
                Assert.Equal(new[] { GameState.Loading, GameState.Countdown, GameState.Playing, GameState.Ended }, states);
                fixture.RunUntil(() => fixture.Game.GameWonScreen.Layer.Current == fixture.Game.GameWonScreen, 3000);
                Assert.Equal(3, fixture.Game.GameWonController.StarCount);
                Assert.Equal(score.Score, fixture.Game.GameWonController.Score);
            });
        }
    

        [Fact]
        public void MissingNotesUntilHealthRunsOutLosesTheRun()
        {
            fixture.Do(() =>
            {
                var song = GameFixture.Song("Silence8", 8);
                var score = fixture.Game.ScoreSystemController;
                // Expert: a missed note head costs 0.07 of the 0.5 health a run starts with.
                Start(Sheets.Drums(false, Sheets.Times(0.5, 0.4, 12)), song, Difficulty.Expert);

                // Times gives 12 notes from 0.5 s to 4.9 s. Health falls below 0.3 at the third
                // miss (0.5 − 0.21 = 0.29). It reaches 0 at the eighth miss, around 3.3 s, before
                // the last note.
                fixture.RunUntil(() => score.Health < 0.3f, 8000);
                Assert.True(fixture.Game.EndZoneScreen.HealthFeedback.Active);
                fixture.RunUntil(() => fixture.Game.GameState == GameState.Stopped, 8000);

                // Health is expected to be exactly 0, not negative, after the last miss takes it
                // past zero.
                Assert.Equal(0f, score.Health);
                Assert.Equal(0, score.HitCount);
                Assert.Equal(GameState.Stopped, states.Last());
                // Running out of health stops the run, so it never reaches Ended.
                Assert.DoesNotContain(GameState.Ended, states);
                fixture.RunUntil(() => fixture.Game.GameLostScreen.Layer.Current == fixture.Game.GameLostScreen, 3000);
                // The run stopped early, so less than the whole sheet counts as completed.
                Assert.True(fixture.Game.GameLostController.CompletedPercent < 100);
            });
        }

        [Fact]
        public void StarNotesChargeTheStarScoreAndTheBarDoublesPoints()
        {
            fixture.Do(() =>
            {
                var song = GameFixture.Song("Silence8", 8);
                var score = fixture.Game.ScoreSystemController;
                // Ten star notes at 0.5, 0.85, …, 3.65 s, followed by plain drums at 5.0 s and 5.5
                // s that are hit once the bar is on.
                var stars = Sheets.Times(0.5, 0.35, 10);
                var sheet = Sheets.Drums(true, stars);
                Sheets.AddDrums(sheet, false, 5.0, 5.5);
                Start(sheet, song, Difficulty.Beginner);

                foreach (var time in stars)
                    fixture.Hold(0, S(time), S(time));
                // Ten star hits charge the star score to 0.5, which is 0.05 each, compared to 3
                // decimals.
                Assert.Equal(0.5f, score.StarScore, 3);
                Assert.True(score.StarScoreActivateable);

                // The charge shows through the bar's frame: its fill area starts at (22, 84).
                var device = fixture.PrinoZa.GraphicsDevice;
                // The screen is rendered into its own 800x480 target so one pixel inside the bar's
                // fill can be read back. That pixel must be clearly blue, with B exceeding R by
                // more than 64.
                using (var target = new RenderTarget2D(device, 800, 480))
                {
                    device.SetRenderTarget(target);
                    fixture.PrinoZa.ScreenManager.Render();
                    device.SetRenderTarget(null);
                    var pixel = new Microsoft.Xna.Framework.Color[1];
                    target.GetData(0, new Microsoft.Xna.Framework.Rectangle(30, 97, 1, 1), pixel, 0, 1);
                    Assert.True(pixel[0].B > pixel[0].R + 64, "star bar at (30, 97): " + pixel[0]);
                }

                // The star bar of the score overlay (top left) turns it on.
                fixture.Tap(new Microsoft.Xna.Framework.Vector2(45, 95));
                // The tap must land on the bar before the note at 5.0 s, and only after ten hits
                // make it activatable.
                Assert.True(score.StarScoreActive);

                int combo = score.Combo;
                fixture.Hold(0, S(5.0), S(5.0));
                // With the bar active, each hit adds 200 instead of the 100 seen in the first
                // test.
                Assert.Equal(combo + 200, score.Combo);
                fixture.Hold(0, S(5.5), S(5.5));
                Assert.Equal(combo + 400, score.Combo);
                // The charge drains while the bar is active.
                Assert.True(score.StarScore < 0.5f);
            });
        }

        [Fact]
        public void PauseResumesThroughTheCountdownRestartsAndQuits()
        {
            fixture.Do(() =>
            {
                var song = GameFixture.Song("Silence8", 8);
                var game = fixture.Game;
                Start(Sheets.Drums(false, 6.0), song, Difficulty.Beginner);
                // This waits until 1 s into the song, well before the single note at 6.0 s, so
                // pausing does not interfere with any hit.
                fixture.RunUntil(() => fixture.Now > S(1.0), 3000);

                // This calls the pause corner's handler directly instead of tapping the corner.
                game.PauseCornerController.OnSelected();
                fixture.WaitForScreen(game.PauseMenuScreen);
                Assert.Equal(GameState.Paused, game.GameState);
                var paused = game.MediaPlayer.PlayPosition;
                fixture.RunFor(300);
                // While paused, the play position stays the same across 300 ms of frames.
                Assert.Equal(paused, game.MediaPlayer.PlayPosition);

                // Resume
                fixture.TapControl(game.PauseMenuScreen.Button4Controller.View);
                // Resume moves straight into a countdown; play continues only once the state
                // returns to Playing.
                Assert.Equal(GameState.Countdown, game.GameState);
                fixture.RunUntil(() => game.GameState == GameState.Playing, 5000);
                fixture.RunFor(300);
                Assert.True(game.MediaPlayer.PlayPosition > paused);

                // Restart
                game.Pause();
                fixture.WaitForScreen(game.PauseMenuScreen);
                fixture.TapControl(game.PauseMenuScreen.Button2Controller.View);
                fixture.RunUntil(() => game.GameState == GameState.Countdown, 3000);
                // Restart loads the run again, as the recorded Loading after Paused shows, so the
                // position is back near the start.
                Assert.True(game.MediaPlayer.PlayPosition < S(0.5));
                fixture.RunUntil(() => game.GameState == GameState.Playing, 5000);
                fixture.RunFor(300);

                // Quit
                game.Pause();
                fixture.WaitForScreen(game.PauseMenuScreen);
                fixture.TapControl(game.PauseMenuScreen.Button1Controller.View);
                // Quit stops the run at once and leads to the lost screen, not the won one.
                Assert.Equal(GameState.Stopped, game.GameState);
                fixture.RunUntil(() => game.GameLostScreen.Layer.Current == game.GameLostScreen, 3000);
                Assert.Equal(new[] { GameState.Loading, GameState.Countdown, GameState.Playing, GameState.Paused, GameState.Countdown, GameState.Playing,
                    GameState.Paused, GameState.Loading, GameState.Countdown, GameState.Playing, GameState.Paused, GameState.Stopped }, states);
            });
        }

        [Fact]
        public void CalibrateMovesTheDelayByArrowsUndoesAndSaves()
        {
            fixture.Do(() =>
            {
                var song = GameFixture.Song("Silence8", 8);
                var game = fixture.Game;
                var description = new SheetDescription(song) { Sheet = Sheets.Drums(false, 6.0) };
                fixture.Play(description, song, GameMode.Playing, Difficulty.Beginner);
                game.Pause();
                fixture.WaitForScreen(game.PauseMenuScreen);
                // The third pause button opens the calibration screen.
                fixture.TapControl(game.PauseMenuScreen.Button3Controller.View);
                var screen = game.CalibrateMenuScreen;
                fixture.WaitForScreen(screen);
                // Each tap on arrows[0] raises the delay by 0.1 s and each tap on arrows[1] lowers
                // it, so two ups give 0.2 s and one down gives 0.1 s.
                var arrows = screen.Controls.OfType<DalviLia.Framework.Forms.PictureBox>().ToList();

                fixture.TapControl(arrows[0]);
                fixture.TapControl(arrows[0]);
                Assert.Equal(S(0.2), description.Delay);
                fixture.TapControl(arrows[1]);
                Assert.Equal(S(0.1), description.Delay);

                // Undo returns to the delay the sheet had.
                fixture.TapControl(screen.Button2Controller.View);
                // Undo restores TimeSpan.Zero, the delay the sheet had on entry, not the last
                // value.
                Assert.Equal(TimeSpan.Zero, description.Delay);

                fixture.TapControl(arrows[1]);
                // From 0, one down tap gives −0.1 s, and the first button saves it. The check
                // reads the repository's stored copy by Id, not the description in hand.
                fixture.TapControl(screen.Button1Controller.View);
                fixture.WaitForScreen(game.PauseMenuScreen);
                var stored = fixture.PrinoZa.Menu.Repository.SheetRepository.SheetDescriptions.Single(d => d.Id == description.Id);
                Assert.Equal(S(-0.1), stored.Delay);
            });
        }

        /// <summary>
        /// A minimal IReusable whose Finish raises Finished, the signal the pool test uses to hand
        /// items back.
        /// </summary>
        private class Reusable : PrinoZa.IReusable
        {
            public event EventHandler Finished;

            public void Finish()
            {
                Finished(this, EventArgs.Empty);
            }
        }

        [Fact]
        public void TheParticlePoolHandsFinishedItemsOutAgain()
        {
            int created = 0;
            var pool = new PrinoZa.Pool<Reusable>(() => { created++; return new Reusable(); }, 2);
            for (int i = 0; i < 5; i++)
                pool.Get().Finish();
            // Five Get/Finish cycles create only two items, so finished items are handed out again
            // instead of new ones being built.
            Assert.Equal(2, created);
        }
    }
}
