using System;
using System.Linq;
using PrinoZa.Entities;
using PrinoZa.GameScreen;
using Xunit;

namespace Game.Tests
{
    /// <summary>The sheet editor: recording from touches, undo and redo, the selection tools, saving.</summary>
    [Collection("Game")]
    public class EditorTests : IDisposable
    {
        private readonly GameFixture fixture;

        public EditorTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        public void Dispose()
        {
            fixture.Do(fixture.BackToMenu);
        }

        private void SeekTo(double seconds)
        {
            var game = fixture.Game;
            game.EditorController.OnSeek(Sheets.S(seconds) - game.MediaPlayer.PlayPosition);
            fixture.RunFor(100);
        }

        [Fact]
        public void RecordsEditsAndSavesASheet()
        {
            fixture.Do(() =>
            {
                var song = GameFixture.Song("Silence8", 8);
                var description = new SheetDescription(song);
                var game = fixture.Game;
                var editor = game.EditorController;
                var box = fixture.PrinoZa.Modal.MessageBoxController;

                fixture.Play(description, song, GameMode.Editing, Difficulty.Expert);
                // The sheet creator tutorial is offered first: "No".
                fixture.RunUntil(() => box.Visible, 2000);
                box.OnPress(2);
                Assert.Equal(GameState.Paused, game.GameState);
                var sheet = description.Sheet;

                // Record: two touches become two line notes.
                editor.OnRecordSelected();
                fixture.RunUntil(() => game.GameState == GameState.Playing, 2000);
                fixture.Hold(0, Sheets.S(1.0), Sheets.S(1.4));
                fixture.Hold(2, Sheets.S(2.0), Sheets.S(2.4));
                editor.OnEditSelected();
                fixture.RunUntil(() => game.GameState == GameState.Paused, 2000);
                Assert.Equal(2, sheet.Notes.Count);
                Assert.All(sheet.Notes, note => Assert.Equal(NoteType.Guitar, note.Type));
                Assert.InRange(sheet.Notes[0].PlayPosition.TotalSeconds, 0.85, 1.05);
                Assert.InRange(sheet.Notes[1].PlayPosition.TotalSeconds, 1.85, 2.05);
                Assert.Equal(2f, sheet.Notes[1].Points[0].Pitch);
                var first = sheet.Notes[0].PlayPosition;

                // Select the first note and clone it to 3 s; undo and redo the clone.
                SeekTo(0.5);
                editor.OnSelectionStartSelected();
                SeekTo(1.7);
                editor.OnSelectionEndSelected();
                SeekTo(3.0);
                editor.OnSelectionCloneSelected();
                Assert.Equal(3, sheet.Notes.Count);
                Assert.Equal(game.PlayPosition, sheet.Notes[2].PlayPosition);
                // The clone is in sight.
                fixture.Frame();
                Assert.NotNull(game.EmitterScreen.ParticleSeeker.GetParticle(sheet.Notes[2].Points[0]));
                editor.OnUndoSelected();
                Assert.Equal(2, sheet.Notes.Count);
                editor.OnRedoSelected();
                Assert.Equal(3, sheet.Notes.Count);
                var clone = sheet.Notes[2].PlayPosition;

                // Move the selection to 5 s, then delete it.
                SeekTo(5.0);
                editor.OnSelectionMoveSelected();
                Assert.Equal(3, sheet.Notes.Count);
                Assert.Equal(game.PlayPosition, sheet.Notes[2].PlayPosition);
                Assert.DoesNotContain(sheet.Notes, note => note.PlayPosition == first);
                editor.OnSelectionDeleteSelected();
                Assert.Equal(2, sheet.Notes.Count);
                Assert.Equal(clone, sheet.Notes[1].PlayPosition);

                // A drum note added before a note in sight is in sight at once too.
                SeekTo(1.5);
                editor.AddNote(NoteType.Drum);
                var drum = sheet.Notes.Single(note => note.Type == NoteType.Drum);
                Assert.NotNull(game.EmitterScreen.ParticleSeeker.GetParticle(drum.Points[0]));
                fixture.RunFor(100);
                Assert.Equal(1, game.EmitterScreen.ParticleSeeker.ControlPoints.Count(p => ((Particle)p).Point == sheet.Notes[1].Points.Last()));

                // Save from the editor menu; the stored sheet loads back the same.
                var saved = sheet.Notes.Select(note => note.PlayPosition).ToList();
                fixture.Wait(game.EditorMenuController.OnSaveSelected());
                description.Sheet = null;
                Assert.True(fixture.PrinoZa.Menu.Repository.SheetRepository.LoadLocalSheet(description));
                Assert.Equal(saved, description.Sheet.Notes.Select(note => note.PlayPosition).ToList());
            });
        }
    }
}
