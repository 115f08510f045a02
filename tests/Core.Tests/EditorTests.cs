/*
 * Tests the editor's model: notes and control points in a Sheet, with each change recorded in
 * Sheet.Log. AddNote wraps creating a note and its points in Log.Begin and Log.End, so one Undo
 * removes the whole note. Tests that check a later change call Log.Clear after setup, so Undo
 * reaches only the change under test. A note holds control points and generated points between
 * them, so ControlSeconds filters to control points before comparing times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrinoZa.Entities;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// The editor's model: notes and their control points in a Sheet, every change logged so that
    /// Log.Undo and Log.Redo take it back and forth.
    /// </summary>
    public class EditorTests
    {
        /// <summary>
        /// The i-th control point gets pitch i, so AddNote(sheet, 1, 2) gives points at 1 s with
        /// pitch 0 and 2 s with pitch 1.
        /// </summary>
        private static Note AddNote(Sheet sheet, params double[] seconds)
        {
            sheet.Log.Begin();
            var note = new Note(sheet, NoteType.Guitar, false);
            for (int i = 0; i < seconds.Length; i++)
            {
                note.Points.Add(new Point(note, true, TimeSpan.FromSeconds(seconds[i]), i));
            }
            sheet.Notes.Add(note);
            sheet.Log.End();
            return note;
        }

        private static double[] ControlSeconds(Note note)
        {
            return note.Points.Where(p => p.ControlPoint).Select(p => p.PlayPosition.TotalSeconds).ToArray();
        }

        [Fact]
        public void AddedNoteIsUndoneAndRedone()
        {
            var sheet = new Sheet();
            Note note = AddNote(sheet, 1, 2);

            Assert.Single(sheet.Notes);
            Assert.True(sheet.Points.Count > 2); // control points and the generated ones between
            Assert.True(sheet.Log.UndoAvailabe);

            sheet.Log.Undo();
            Assert.Empty(sheet.Notes);
            // The sheet keeps its own list of all its notes' points, and Undo empties it as well.
            Assert.Empty(sheet.Points);
            Assert.True(sheet.Log.RedoAvailabe);

            sheet.Log.Redo();
            Assert.Same(note, Assert.Single(sheet.Notes));
            Assert.Equal(new[] { 1.0, 2.0 }, ControlSeconds(note));
            // After Redo, the sheet's point list again matches the note's.
            Assert.Equal(note.Points.Count, sheet.Points.Count);
            Assert.False(sheet.Log.RedoAvailabe);
        }

        [Fact]
        public void RemovedNoteComesBackOnUndo()
        {
            var sheet = new Sheet();
            Note note = AddNote(sheet, 1, 2, 3);
            // Without Clear, the Undo below could also reach the note's creation.
            sheet.Log.Clear();

            sheet.Log.Begin();
            sheet.Notes.Remove(note);
            sheet.Log.End();
            Assert.Empty(sheet.Notes);

            sheet.Log.Undo();
            Assert.Same(note, Assert.Single(sheet.Notes));
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, ControlSeconds(note));

            sheet.Log.Redo();
            Assert.Empty(sheet.Notes);
        }

        [Fact]
        public void MovedPointIsUndoneAndRedone()
        {
            var sheet = new Sheet();
            Note note = AddNote(sheet, 1, 2);
            sheet.Log.Clear();
            // The last control point is at 2 s with pitch 1.
            Point last = note.Points.Last(p => p.ControlPoint);

            // the editor drags a point, then regenerates it
            last.PlayPosition = TimeSpan.FromSeconds(3);
            last.Pitch = 4;
            last.Regenerate();

            // The two changes and Regenerate were made outside Begin and End, yet one Undo brings
            // back both the 2 s and the pitch 1.
            sheet.Log.Undo();
            Assert.Equal(TimeSpan.FromSeconds(2), last.PlayPosition);
            Assert.Equal(1f, last.Pitch);

            sheet.Log.Redo();
            Assert.Equal(TimeSpan.FromSeconds(3), last.PlayPosition);
            Assert.Equal(4f, last.Pitch);
            // the generated points follow the control point
            Assert.Equal(TimeSpan.FromSeconds(3), note.Points[note.Points.Count - 1].PlayPosition);
        }

        [Fact]
        public void PointsAddedToAndRemovedFromANoteAreLogged()
        {
            var sheet = new Sheet();
            Note note = AddNote(sheet, 1, 3);
            sheet.Log.Clear();

            // Added outside Begin and End; the change is still logged, and Undo removes it.
            var middle = new Point(note, true, TimeSpan.FromSeconds(2), 5);
            note.Points.Add(middle);
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, ControlSeconds(note));

            sheet.Log.Undo();
            Assert.Equal(new[] { 1.0, 3.0 }, ControlSeconds(note));
            // ReferenceEqualityComparer checks for this exact object, not one that only compares
            // equal.
            Assert.DoesNotContain(middle, sheet.Points, ReferenceEqualityComparer.Instance);

            sheet.Log.Redo();
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, ControlSeconds(note));

            // Removing a point is logged too, and Undo puts it back.
            note.Points.Remove(middle);
            Assert.Equal(new[] { 1.0, 3.0 }, ControlSeconds(note));
            sheet.Log.Undo();
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, ControlSeconds(note));
        }

        [Fact]
        public void PointsStayBetweenTheirNeighboursAndPitchIsClamped()
        {
            var sheet = new Sheet();
            Note note = AddNote(sheet, 1, 2, 3);
            // The middle control point, at 2 s between neighbours at 1 and 3 s.
            Point middle = note.Points.Where(p => p.ControlPoint).ElementAt(1);

            middle.PlayPosition = TimeSpan.FromSeconds(5);
            middle.Pitch = 9;

            // 5 s lies past the next neighbour, so the position stops at 3 s; pitch 9 is cut to
            // Point.PitchLimit.
            Assert.Equal(TimeSpan.FromSeconds(3), middle.PlayPosition);
            Assert.Equal(Point.PitchLimit, middle.Pitch);
        }
    }
}
