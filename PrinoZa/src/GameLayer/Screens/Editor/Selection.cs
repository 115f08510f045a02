/*
 * Holds an optional time range over the current sheet and clones, moves or deletes the notes that
 * fall fully inside it. Start and End each raise PropertyChanged when they change. If a new value
 * would make the two ends meet or cross, the other end is cleared, so when both ends are set, End
 * is always later than Start. A null end leaves the range open on that side, but clone, move and
 * delete need both ends. Each of these edits finds its notes through GetNotes and wraps its
 * changes in a Begin/End pair on the sheet's log.
 */
using System;
using System.Collections.Generic;
using PrinoZa.Entities;
using PrinoZa.GameLayer.Controllers;
using DalviLia.Framework.Forms;

namespace PrinoZa.GameLayer.Screens.Editor
{
    public class Selection : INotifyPropertyChanged
    {
        #region Properties

        public TimeSpan? Start
        {
            get { return start; }
            set
            {
                if (start != value)
                {
                    start = value;
                    // The new Start wins and End is cleared; e.g. with End at 2s, setting Start to
                    // 3s leaves Start at 3s and End null. The nested End setter raises its own
                    // event first, so two events fire.
                    if (Start != null && End != null && End <= Start)
                        End = null;
                    if (PropertyChanged != null)
                        PropertyChanged.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public TimeSpan? End
        {
            get { return end; }
            set
            {
                if (end != value)
                {
                    end = value;
                    if (Start != null && End != null && End <= Start)
                        Start = null;
                    if (PropertyChanged != null)
                        PropertyChanged.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool Clearable
        {
            get
            {
                if (Start == null && End == null)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Clone, move and delete need both ends, while Clearable needs only one.
        /// </summary>
        public bool Cloneable
        {
            get
            {
                if (Start == null || End == null)
                    return false;
                return true;
            }
        }

        public bool Moveable
        {
            get
            {
                if (Start == null || End == null)
                    return false;
                return true;
            }
        }

        public bool Deletable
        {
            get
            {
                if (Start == null || End == null)
                    return false;
                return true;
            }
        }

        public EditorController Editor { get; private set; }

        /// <summary>
        /// Sheet is read through the editor's game on every access, so it can change under the
        /// selection; IsSelected and GetIndex compare against it.
        /// </summary>
        public Sheet Sheet
        {
            get { return Editor.Game.Sheet; }
        }

        #endregion

        #region Events

        public event EventHandler PropertyChanged;

        #endregion

        #region Fields

        private Note temp;

        private TimeSpan? start;
        private TimeSpan? end;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Selection"/> class.
        /// </summary>
        /// <param name="editor">The editor.</param>
        public Selection(EditorController editor)
        {
            Editor = editor;
        }

        #endregion

        #region Methods

        public bool IsSelected(Point point)
        {
            if (point.Sheet != Sheet)
                return false;

            if (Start == null && End == null)
                return false;
            // A missing end opens the range on that side; e.g. Start at 1s with no End selects
            // notes whose first point is at or after 1s.
            var selectionStart = Start ?? TimeSpan.MinValue;
            var selectionEnd = End ?? TimeSpan.MaxValue;

            var points = point.Note.Points;
            // The first and last entries of Points are taken as the note's start and end. The
            // start is inclusive and the end exclusive, and a note with no points is never
            // selected.
            if (points.Count > 0 && selectionStart <= points[0].PlayPosition && points[points.Count - 1].PlayPosition < selectionEnd)
                return true;
            return false;
        }

        public void Clear()
        {
            if (!Clearable)
                return;

            Start = null;
            End = null;
        }

        public void Clone(TimeSpan playPosition)
        {
            if (!Cloneable)
                return;

            //Start log
            Sheet.Log.Begin();

            //Generate list of notes
            var notes = GetNotes();

            //playPosition = start position of selection
            var offset = playPosition - (notes.Count > 0 ? notes[0].PlayPosition : Start.Value);

            //Clone notes
            for (int i = 0; i < notes.Count; i++)
            {
                // The offset computed above moves the first selected note, in sheet order, onto
                // playPosition; e.g. a first note at 4s and playPosition 10s give +6s. With no
                // notes, it is measured from Start.
                var oldNote = notes[i];
                var newNote = new Note(oldNote.Sheet, oldNote.Type, oldNote.StarScore);

                var points = oldNote.Points;
                for (int j = 0; j < points.Count; j++)
                {
                    // Only control points are copied, each shifted by the offset with its pitch
                    // unchanged, into a new note of the same type and star-score flag.
                    if (points[j].ControlPoint)
                        newNote.Points.Add(new Point(newNote, true, points[j].PlayPosition + offset, points[j].Pitch));
                }

                // GetNotes returned a separate list, so adding clones to the sheet does not change
                // the notes this loop walks.
                oldNote.Sheet.Notes.Add(newNote);
            }

            //Stop log
            Sheet.Log.End();
        }

        public void Delete()
        {
            if (!Deletable)
                return;

            //Begin log
            Sheet.Log.Begin();

            //Generate list of notes
            var notes = GetNotes();

            //Delete selection
            for (int i = 0; i < notes.Count; i++)
            {
                var note = notes[i];
                // The loop walks the separate list from GetNotes, so removing notes from
                // Sheet.Notes does not shift its indices.
                note.Sheet.Notes.Remove(note);
            }

            //End log
            Sheet.Log.End();
        }

        public void Move(TimeSpan playPosition)
        {
            if (!Moveable)
                return;

            //Start log
            Sheet.Log.Begin();

            //Generate list of notes
            var notes = GetNotes();

            //playPosition = start position of selection
            var offset = playPosition - (notes.Count > 0 ? notes[0].PlayPosition : Start.Value);

            //Move notes
            for (int i = 0; i < notes.Count; i++)
            {
                var oldNote = notes[i];
                var newNote = new Note(oldNote.Sheet, oldNote.Type, oldNote.StarScore);

                var points = oldNote.Points;
                for (int j = 0; j < points.Count; j++)
                {
                    if (points[j].ControlPoint)
                        newNote.Points.Add(new Point(newNote, true, points[j].PlayPosition + offset, points[j].Pitch));
                }

                // A move replaces each note with a rebuilt, shifted copy; the original is removed
                // rather than changed in place.
                oldNote.Sheet.Notes.Add(newNote);
                oldNote.Sheet.Notes.Remove(oldNote);
            }

            //Change selection; the end leading the move is set first, so the ends never cross
            if (offset < TimeSpan.Zero)
            {
                // E.g. a selection of 2s–5s moved by +4s: setting Start to 6s first would clear
                // End, which is why the positive case sets End to 9s first.
                Start = Start + offset;
                End = End + offset;
            }
            else
            {
                End = End + offset;
                Start = Start + offset;
            }

            //Stop log
            Sheet.Log.End();
        }

        private int GetIndex(TimeSpan playPosition)
        {
            // The probe note is reused and only recreated when it is missing or belongs to another
            // sheet; only its first point's time changes per lookup.
            if (temp == null || temp.Sheet != Sheet)
                temp = new Note(Sheet, NoteType.Guitar, false, TimeSpan.Zero, 0f);
            temp.Points[0].PlayPosition = playPosition;

            // The ~ operator maps a negative result n to -n-1, e.g. -4 becomes index 3.
            return ~Sheet.Notes.IndexOf(temp);
        }

        private List<Note> GetNotes()
        {
            //Get selection
            if (Start == null && End == null)
                throw new InvalidOperationException();
            // Open ends become MinValue or MaxValue, so the index lookup and the end check below
            // work unchanged.
            var selectionStart = Start ?? TimeSpan.MinValue;
            var selectionEnd = End ?? TimeSpan.MaxValue;

            //The indices of the selection
            var selectionStartIndex = GetIndex(selectionStart);
            var selectionEndIndex = GetIndex(selectionEnd);

            //The notes in the selection
            List<Note> notes = new List<Note>();
            // Notes between the two indices are candidates; any whose last point is at or after
            // the end is left out.
            for (int i = selectionStartIndex; i < selectionEndIndex; i++)
            {
                var note = Sheet.Notes[i];
                if (note.Points[note.Points.Count - 1].PlayPosition < selectionEnd)
                    notes.Add(note);
            }

            return notes;
        }
        #endregion
    }
}
