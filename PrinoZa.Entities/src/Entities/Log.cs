/*
 * Records edits to a sheet's control points as undoable operations and replays them backwards or
 * forwards. Log listens to the sheet's point collection, and each added, removed or regenerated
 * control point becomes a PointModification. These are grouped into an Operation by an explicit
 * Begin/End pair, or one per modification when no operation is open. Closed operations go onto an
 * undo stack capped at Depth entries. Undo inverts the top operation, executes it with logging off
 * and moves it to the redo stack, and Redo does the reverse; any newly logged modification empties
 * the redo stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace PrinoZa.Entities
{
    public class Log
    {
        #region Constants

        public const int Depth = 100;

        #endregion

        #region Public Properties

        public Sheet Owner { get; private set; }

        public bool UndoAvailabe
        {
            // True while an open operation holds changes, even before End pushes it; Undo calls
            // End first, so that pending work is what gets undone.
            get { return (this.undo.Count > 0 || (this.operation != null && this.operation.Count > 0)); }
        }

        public bool RedoAvailabe
        {
            get { return (this.redo.Count > 0); }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// The operation being filled between Begin and End; null when none is open.
        /// </summary>
        private Operation operation;

        /// <summary>
        /// Turned off while Undo and Redo replay, so the point events fired by their own execution
        /// are not logged as new edits.
        /// </summary>
        private bool logging = true;


        private LinkedList<Operation> undo = new LinkedList<Operation>();
        private LinkedList<Operation> redo = new LinkedList<Operation>();

        #endregion

        public Log(Sheet sheet)
        {
            Owner = sheet;
            Owner.Points.ItemAdded += Points_ItemAdded;
            Owner.Points.ItemRemoved += Points_ItemRemoved;
        }

        private void Points_ItemAdded(object sender, EventArgs e)
        {
            // Treats the event sender as the point itself. A logged point also gets a Regenerated
            // handler, so its later regenerations are recorded too.
            Point point = (sender as Point);

            // only log control points and ignore
            // regenerated points
            if (point.ControlPoint)
            {
                point.Regenerated += this.Point_Regenerated;
                this.Add(new PointModification(PointModificationType.Add, point, point.OldPlayPosition, point.PlayPosition, point.OldPitch, point.Pitch));
            }
        }

        private void Points_ItemRemoved(object sender, EventArgs e)
        {
            Point point = (sender as Point);

            // only log control points and ignore
            // regenerated points
            if (point.ControlPoint)
            {
                // Unhooks before logging the removal, so a removed point's later regenerations are
                // no longer recorded.
                point.Regenerated -= this.Point_Regenerated;
                this.Add(new PointModification(PointModificationType.Remove, point, point.OldPlayPosition, point.PlayPosition, point.OldPitch, point.Pitch));
            }

            // remove the note when it has no points
            if (point.Note.Points.Count == 0)
                Owner.Notes.Remove(point.Note);
        }

        private void Point_Regenerated(object sender, EventArgs e)
        {
            Point point = (sender as Point);

            this.Add(new PointModification(PointModificationType.Regenerate, point, point.OldPlayPosition, point.PlayPosition, point.OldPitch, point.Pitch));

        }

        public void Begin()
        {
            // Commits any operation that is still open instead of discarding it.
            this.End();

            this.operation = new Operation();
        }

        public void End()
        {
            // Empty operations are dropped, so a Begin/End pair with no edits adds no undo step.
            if (this.operation != null && this.operation.Count > 0)
                Log.Push(this.undo, this.operation);

            this.operation = null;
        }

        private void Add(IModification modification)
        {
            if (this.logging)
            {
                // Without an enclosing Begin, the modification becomes a one-entry operation that
                // is pushed at once; with one, it joins the open group and is pushed on End.
                bool externalBegin = (this.operation != null);
                if (externalBegin == false)
                {
                    this.Begin();
                }

                // reset the redo stack
                Log.Clear(this.redo);

                this.operation.Add(modification);

                if (externalBegin == false)
                {
                    this.End();
                }
            }
        }

        public void Clear()
        {
            // Commits the open operation first, so it is emptied together with the rest.
            this.End();

            Log.Clear(this.undo);
            Log.Clear(this.redo);
        }

        public void Undo()
        {
            // Closing the open operation first puts it on top of the undo stack, so Undo reverts
            // the latest edits even when End was never called.
            this.End();

            if (this.UndoAvailabe)
            {
                Operation operation = Log.Pop(this.undo);

                // Inverts in place, so the same object, once moved to redo, can be inverted again
                // by Redo to restore the forward order and types.
                operation.Invert();

                this.logging = false;
                operation.Execute();
                this.logging = true;

                Log.Push(this.redo, operation);
            }
        }

        public void Redo()
        {
            this.End();

            if (this.RedoAvailabe)
            {
                Operation operation = Log.Pop(this.redo);

                operation.Invert();

                this.logging = false;
                operation.Execute();
                this.logging = true;

                Log.Push(this.undo, operation);
            }
        }

        private static void Push(LinkedList<Operation> stack, Operation item)
        {
            stack.AddLast(item);

            // Keeps at most Depth (100) entries; the 101st push drops the oldest entry from the
            // front.
            if (stack.Count > Log.Depth)
                stack.RemoveFirst();
        }

        private static Operation Pop(LinkedList<Operation> stack)
        {
            // Callers check the count first, because an empty list has no Last node.
            Operation item = stack.Last.Value;
            stack.RemoveLast();
            return item;
        }

        private static void Clear(LinkedList<Operation> stack)
        {
            stack.Clear();
        }
    }

    /// <summary>
    /// An operation is an ordered list of modifications that can be excuted and inverted.
    /// </summary>
    class Operation
    {
        #region Public Properties

        public int Count
        {
            get { return this.modifications.Count; }
        }

        #endregion

        #region Private Members

        private List<IModification> modifications = new List<IModification>();

        #endregion

        public void Add(IModification modification)
        {
            // record how the operation was performed
            this.modifications.Add(modification);
        }

        public void Invert()
        {
            //// reversing the list and then inverting each modification makes the modification
            //// an exact inverse of the original
            this.modifications.Reverse();
            // For example, [Add p, Regenerate p] becomes [Regenerate p with old and new values
            // swapped, Remove p].
            for (int index = 0; index < this.modifications.Count; index++)
            {
                this.modifications[index].Invert();
            }
        }

        public void Execute()
        {
            // playback how the operation was performed
            for (int index = 0; index < this.modifications.Count; index++)
            {
                this.modifications[index].Execute();
            }
        }
    }

    /// <summary>
    /// A point modification records the actions of the sheet operation functions (Add, Remove, Regenerate).
    /// This code assumes that the PlayPosition and Pitch of the point specified have already been updated.
    /// </summary>
    class PointModification : IModification
    {
        #region Public Properties

        public PointModificationType Type { get; private set; }
        public Point Point { get; private set; }

        public TimeSpan OldPlayPosition { get; private set; }
        public TimeSpan NewPlayPosition { get; private set; }

        public float OldPitch { get; private set; }
        public float NewPitch { get; private set; }

        #endregion

        public PointModification(PointModificationType type, Point point, TimeSpan oldPlayPosition, TimeSpan newPlayPosition, float oldPitch, float newPitch)
        {
            this.Type = type;
            this.Point = point;

            this.OldPlayPosition = oldPlayPosition;
            this.NewPlayPosition = newPlayPosition;

            this.OldPitch = oldPitch;
            this.NewPitch = newPitch;
        }

        /// <summary>
        /// Swaps the old and new values and exchanges Add with Remove. Regenerate keeps its type
        /// and only swaps values, so replaying it moves the point back before regenerating.
        /// </summary>
        public void Invert()
        {
            TimeSpan oldPlayPosition = this.NewPlayPosition;
            this.NewPlayPosition = this.OldPlayPosition;
            this.OldPlayPosition = oldPlayPosition;

            float oldPitch = this.NewPitch;
            this.NewPitch = this.OldPitch;
            this.OldPitch = oldPitch;

            switch (this.Type)
            {
                case PointModificationType.Add:
                    this.Type = PointModificationType.Remove;
                    break;

                case PointModificationType.Remove:
                    this.Type = PointModificationType.Add;
                    break;
            }
        }

        public void Execute()
        {
            Note note = this.Point.Note;

            // ensure that the sheet has the specified point
            switch (this.Type)
            {
                case PointModificationType.Add:
                    this.Point.PlayPosition = this.NewPlayPosition;
                    this.Point.Pitch = this.NewPitch;

                    // Log drops a note from the sheet once its last point is removed. Re-adding
                    // such a point clears the note's points, adds this one and puts the note back.
                    if (note.Sheet.Notes.Contains(note) == false)
                    {
                        note.Points.Clear();
                        note.Points.Add(this.Point);

                        note.Sheet.Notes.Add(note);
                    }
                    else if (note.Points.Contains(this.Point) == false)
                        note.Points.Add(this.Point);
                    break;

                case PointModificationType.Regenerate:
                    this.Point.PlayPosition = this.NewPlayPosition;
                    this.Point.Pitch = this.NewPitch;

                    this.Point.Regenerate();
                    break;

                case PointModificationType.Remove:
                    // Applies the old values, which, for an inverted Add, are the values the point
                    // had when it was added.
                    this.Point.PlayPosition = this.OldPlayPosition;
                    this.Point.Pitch = this.OldPitch;

                    // Removing the point fires the collection's ItemRemoved, where Log drops the
                    // note if this was its last point, even while logging is off.
                    this.Point.Note.Points.Remove(this.Point);
                    break;

                default:
                    // Any other type value is rejected.
                    throw new NotSupportedException();
            }
        }
    }
}
