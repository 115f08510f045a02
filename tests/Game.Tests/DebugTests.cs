using System;
using System.Linq;
using Microsoft.Xna.Framework.Input.Touch;
using PrinoZa.Entities;
using PrinoZa.GameScreen;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    [Collection("Game")]
    public class DebugTests
    {
        private readonly GameFixture fixture;
        private readonly ITestOutputHelper output;
        public DebugTests(GameFixture fixture, ITestOutputHelper output) { this.fixture = fixture; this.output = output; }

        [Fact]
        public void Debug()
        {
            var song = GameFixture.Song("Silence8", 8);
            var sheet = new Sheet();
            for (int i = 0; i < 4; i++)
                sheet.Notes.Add(new Note(sheet, NoteType.Drum, false, TimeSpan.FromSeconds(0.6 + 0.5 * i), 0));
            var description = new SheetDescription(song) { Sheet = sheet };
            fixture.Play(description, song, GameMode.Playing, Difficulty.Beginner);
            fixture.RunUntil(() => fixture.Game.GameState == GameState.Playing, 6000);
            var g = fixture.Game;
            var pos = fixture.ArcPosition(0);
            output.WriteLine($"arc {pos} now {fixture.Now} speed {sheet.Speed} points {g.EmitterScreen.ParticleSeeker.Points.Count} cps {g.EmitterScreen.ParticleSeeker.ControlPoints.Count} cmSel {g.EmitterScreen.CursorManager.Selectable} mp {g.MediaPlayer?.IsPlaying} pp {g.MediaPlayer?.PlayPosition}");
            fixture.RunUntil(() => fixture.Now >= TimeSpan.FromSeconds(0.55), 5000);
            output.WriteLine($"now {fixture.Now} points {g.EmitterScreen.ParticleSeeker.Points.Count} cps {g.EmitterScreen.ParticleSeeker.ControlPoints.Count}");
            fixture.Touch(1, TouchLocationState.Pressed, pos);
            fixture.Frame();
            output.WriteLine($"cursors {g.EmitterScreen.CursorManager.Cursors.Count} cmsel {g.EmitterScreen.CursorManager.Selections.Count}");
            foreach (var c in g.EmitterScreen.CursorManager.Cursors) output.WriteLine($" cursor {c.GetType().Name} pos {c.Position} size {c.Size} pitch {c.Pitch}");
            for (int k = 0; k < 10; k++) {
                fixture.Frame();
                foreach (Particle p in g.EmitterScreen.ParticleSeeker.ControlPoints) output.WriteLine($"  t {fixture.Now} particle {p.Point.PlayPosition} state {p.State} pos {p.Position}");
            }
            fixture.Touch(1, TouchLocationState.Released, pos);
            fixture.Frame();
            output.WriteLine($"hits {g.ScoreSystemController.HitCount}");
            fixture.BackToMenu();
        }
    }
}
