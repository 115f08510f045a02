using System;
using System.Collections.Generic;
using System.Linq;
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
        private readonly List<GameState> states = new List<GameState>();

        public PlayTests(GameFixture fixture)
        {
            this.fixture = fixture;
            fixture.Game.GameStateChanged += Game_GameStateChanged;
        }

        public void Dispose()
        {
            fixture.Game.GameStateChanged -= Game_GameStateChanged;
            fixture.BackToMenu();
        }

        private void Game_GameStateChanged(object sender, EventArgs e)
        {
            states.Add(fixture.Game.GameState);
        }

        private static TimeSpan S(double seconds)
        {
            return TimeSpan.FromSeconds(seconds);
        }

        [Fact]
        public void HittingEveryNoteWinsWithScoreComboAndMultiplier()
        {
            var song = GameFixture.Song("Silence8", 8);
            var sheet = new Sheet();
            for (int i = 0; i < 10; i++)
                sheet.Notes.Add(new Note(sheet, NoteType.Drum, false, S(0.6 + 0.5 * i), 0));
            var line = new Note(sheet, NoteType.Guitar, false, S(5.8), 0);
            line.Points.Add(new Point(line, true, S(6.2), 0));
            sheet.Notes.Add(line);
            var description = new SheetDescription(song) { Sheet = sheet };
            var score = fixture.Game.ScoreSystemController;

            fixture.Play(description, song, GameMode.Playing, Difficulty.Beginner);
            Assert.Equal(GameState.Countdown, fixture.Game.GameState);
            var countdown = DateTime.UtcNow;
            fixture.RunUntil(() => fixture.Game.GameState == GameState.Playing, 6000);
            Assert.InRange((DateTime.UtcNow - countdown).TotalSeconds, 1.5, 5);

            for (int i = 0; i < 10; i++)
                fixture.Hold(0, S(0.6 + 0.5 * i), S(0.6 + 0.5 * i));
            Assert.Equal(10, score.Consecutive);
            Assert.Equal(2, score.Multiplier);
            Assert.Equal(1000, score.Combo);
            Assert.True(score.Health > 0.5f);

            fixture.Hold(0, S(5.8), S(6.2));
            fixture.RunUntil(() => fixture.Game.GameState == GameState.Ended, 6000);

            int linePoints = line.Points.Count;
            Assert.Equal(11, score.HitCount);
            Assert.Equal((1100 + 10 * (linePoints - 1)) * 2, score.Score);
            Assert.Equal(new[] { GameState.Loading, GameState.Countdown, GameState.Playing, GameState.Ended }, states);
            fixture.RunUntil(() => fixture.Game.GameWonScreen.Layer.Current == fixture.Game.GameWonScreen, 3000);
            Assert.Equal(3, fixture.Game.GameWonController.StarCount);
            Assert.Equal(score.Score, fixture.Game.GameWonController.Score);
        }
    }
}
