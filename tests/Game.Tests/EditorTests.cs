/*
 * Runs the sheet editor through the shared GameFixture. Every step runs inside fixture.Do, and
 * Dispose returns to the menu so the next test in the "Game" collection starts from there. The
 * first test records two notes by holding lanes, then clones, moves and deletes a selection and
 * adds a drum note. It checks undo, redo and particle visibility along the way, then saves and
 * reloads the sheet. The second test taps each toolbar icon near its top and bottom edges and
 * checks that only its own button takes the taps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalviLia.Framework.Forms;
using Microsoft.Xna.Framework;
using PrinoZa.Entities;
using PrinoZa.GameLayer.Screens.Editor;
using PrinoZa.GameScreen;
using Xunit;

namespace Game.Tests
{
    /// <summary>The sheet editor: recording from touches, undo and redo, the selection tools, saving.</summary>
    [Collection("Game")]
    public class EditorTests : IDisposable
    {
        /// <summary>
        /// One fixture is shared by every test in the collection, so state carries over unless it
        /// is reset.
        /// </summary>
        private readonly GameFixture fixture;

        public EditorTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        public void Dispose()
        {
            // Returning to the menu after each test is what lets the next test call Play from a
            // known state.
            fixture.Do(fixture.BackToMenu);
        }

        /// <summary>
        /// OnSeek takes an offset: the target, Sheets.S(seconds), minus the current play position.
        /// It then runs 100 ms so the seek settles.
        /// </summary>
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
                // The lane given to Hold becomes the note's pitch, so lane 2 gives the second note
                // a pitch of 2.
                fixture.Hold(0, Sheets.S(1.0), Sheets.S(1.4));
                fixture.Hold(2, Sheets.S(2.0), Sheets.S(2.4));
                editor.OnEditSelected();
                fixture.RunUntil(() => game.GameState == GameState.Paused, 2000);
                Assert.Equal(2, sheet.Notes.Count);
                Assert.All(sheet.Notes, note => Assert.Equal(NoteType.Guitar, note.Type));
                // Recorded positions are accepted in a range around the touch times rather than
                // exactly.
                Assert.InRange(sheet.Notes[0].PlayPosition.TotalSeconds, 0.85, 1.05);
                Assert.InRange(sheet.Notes[1].PlayPosition.TotalSeconds, 1.85, 2.05);
                Assert.Equal(2f, sheet.Notes[1].Points[0].Pitch);
                // The first note's position is kept to show, after the move, that no note is left
                // there.
                var first = sheet.Notes[0].PlayPosition;

                // Select the first note and clone it to 3 s; undo and redo the clone.
                SeekTo(0.5);
                editor.OnSelectionStartSelected();
                SeekTo(1.7);
                editor.OnSelectionEndSelected();
                SeekTo(3.0);
                editor.OnSelectionCloneSelected();
                Assert.Equal(3, sheet.Notes.Count);
                // The clone is placed at the current play position.
                Assert.Equal(game.PlayPosition, sheet.Notes[2].PlayPosition);
                // The clone is in sight.
                fixture.Frame();
                Assert.NotNull(game.EmitterScreen.ParticleSeeker.GetParticle(sheet.Notes[2].Points[0]));
                editor.OnUndoSelected();
                Assert.Equal(2, sheet.Notes.Count);
                editor.OnRedoSelected();
                Assert.Equal(3, sheet.Notes.Count);
                // The clone's position is kept to find it after the delete.
                var clone = sheet.Notes[2].PlayPosition;

                // Move the selection to 5 s, then delete it.
                SeekTo(5.0);
                // Moving takes the selected first note to 5 s, so the count stays at three.
                editor.OnSelectionMoveSelected();
                Assert.Equal(3, sheet.Notes.Count);
                Assert.Equal(game.PlayPosition, sheet.Notes[2].PlayPosition);
                Assert.DoesNotContain(sheet.Notes, note => note.PlayPosition == first);
                // Deleting removes the moved note, leaving the second recorded note and the clone,
                // which is now second in order.
                editor.OnSelectionDeleteSelected();
                Assert.Equal(2, sheet.Notes.Count);
                Assert.Equal(clone, sheet.Notes[1].PlayPosition);

                // A drum note added before a note in sight is in sight at once too.
                SeekTo(1.5);
                // The drum at 1.5 s comes before the second recorded note, about 2 s, which is in
                // sight.
                editor.AddNote(NoteType.Drum);
                var drum = sheet.Notes.Single(note => note.Type == NoteType.Drum);
                Assert.NotNull(game.EmitterScreen.ParticleSeeker.GetParticle(drum.Points[0]));
                fixture.RunFor(100);
                // After 100 ms, the last point of sheet.Notes[1] has exactly one particle, so
                // adding the drum did not give it a second one.
                Assert.Equal(1, game.EmitterScreen.ParticleSeeker.ControlPoints.Count(p => ((Particle)p).Point == sheet.Notes[1].Points.Last()));

                // Save from the editor menu; the stored sheet loads back the same.
                var saved = sheet.Notes.Select(note => note.PlayPosition).ToList();
                // fixture.Wait waits for the save to finish before the sheet is cleared.
                fixture.Wait(game.EditorMenuController.OnSaveSelected());
                // Clearing the sheet makes LoadLocalSheet read it from storage.
                description.Sheet = null;
                Assert.True(fixture.PrinoZa.Menu.Repository.SheetRepository.LoadLocalSheet(description));
                Assert.Equal(saved, description.Sheet.Notes.Select(note => note.PlayPosition).ToList());
            });
        }

        [Fact]
        public void EachToolbarButtonTakesTheTapsOnItsIcon()
        {
            fixture.Do(() =>
            {
                var song = GameFixture.Song("Silence8", 8);
                fixture.Play(new SheetDescription(song), song, GameMode.Editing, Difficulty.Expert);
                fixture.RunUntil(() => fixture.PrinoZa.Modal.MessageBoxController.Visible, 2000);
                // "Later": the tutorial is offered again.
                fixture.PrinoZa.Modal.MessageBoxController.OnPress(1);
                fixture.RunFor(500);

                // Undo and Redo stand in the row under Rewind and Forward.
                var labels = new[] { "Undo", "Redo", "Rewind", "Forward" };
                var tapped = new List<string>();
                // Only the four labelled SelectorButtons in the NoteManager are tested.
                var buttons = fixture.Game.EditorOverlay.NoteManager.Controls.OfType<SelectorButton>().Where(b => labels.Contains(b.Label)).ToList();
                foreach (var button in buttons)
                    button.Tap += (sender, e) => tapped.Add(button.Label);
                foreach (var button in buttons)
                {
                    // The icon is the single PictureBox inside the button's single PictureBox.
                    var icon = button.Controls.OfType<PictureBox>().Single().Controls.OfType<PictureBox>().Single();
                    // Taps apart by more than a double tap's 300 ms.
                    foreach (var y in new[] { 1, icon.Size.Height - 1 })
                    {
                        fixture.Tap(icon.PointToScreen(new Vector2(icon.Size.Width / 2f, y)));
                        fixture.RunFor(350);
                    }
                }
                // Each label appears twice, in button order, so no tap reached a neighbouring
                // button.
                Assert.Equal(buttons.SelectMany(b => new[] { b.Label, b.Label }), tapped);
            });
        }
    }
}
