/*
 * Keeps a note's points in one list ordered by play position. The list mixes control points, which
 * callers add and remove, with generated points that the collection inserts itself to fill each
 * gap between two neighbouring control points by linear interpolation. Adding or removing a
 * control point drops the generated points next to it and builds new ones. A control point's pitch
 * or position change only moves the existing generated points, while its Regenerated event
 * rebuilds them. Every insert and removal goes through Insert and RemoveAt, which wire the control
 * point handlers and raise ItemAdded or ItemRemoved with the point as sender.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using DalviLia.Framework.Forms;

namespace PrinoZa.Entities
{
/// <summary>
/// Represents a collection of points that defines a note.
/// </summary>
public class PointCollection : ICollection<Point>
{
    #region Hidden Fields

    /// <summary>
    /// The base time for generation
    /// </summary>
    private static readonly TimeSpan BaseTime = TimeSpan.FromSeconds(1.5);

    #endregion
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="PointCollection"/> class.
    /// </summary>
    /// <param name="owner">
    /// Note where the collection belongs to.
    /// </param>
    public PointCollection(Note owner)
    {
        Owner = owner;
    }

    #endregion
    #region Properties

    /// <summary>
    /// Gets the note where the collection belongs to.
    /// </summary>
    public Note Owner
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets the point at the specified index.
    /// </summary>
    /// <param name="index">
    /// The zero-based index of the point to get.
    /// </param>
    /// <returns>
    /// The point at the specified index.
    /// </returns>
    public Point this[int index]
    {
        get
        {
            return innerList[index];
        }
    }

    #endregion
    #region ICollection<Point>

    /// <summary>
    /// Accepts only control points of the owning note that are not yet in the list; generated
    /// points are created only inside this class.
    /// </summary>
    public void Add(Point item)
    {
        if (item == null)
        {
            throw new ArgumentNullException();
        }

        if (!ReferenceEquals(item.Note, Owner))
        {
            throw new ArgumentException();
        }

        if (!item.ControlPoint)
        {
            throw new ArgumentException();
        }

        int index = innerList.IndexOf(item);

        if (index >= 0)
        {
            throw new ArgumentException();
        }

        index = 0;

        // Stops at the first point, control or generated, whose play position is not earlier, so
        // an item tied with existing points goes before them.
        for (; index < innerList.Count && item.CompareTo(innerList[index]) > 0; index++)
        {
        }

        Insert(index, item);

        // If a later control point exists, the generated points after the new item are dropped and
        // rebuilt toward it; the item's index stays put because new points go after it.
        int next = GetNextControlPoint(index);
        if (next > index)
        {
            Remove(index);
            Generate(index);
        }

        // Remove(previous) shifts the new item down to previous + 1, which Generate(previous) then
        // uses as its end point.
        int previous = GetPreviousControlPoint(index);
        if (previous < index)
        {
            Remove(previous);
            Generate(previous);
        }
    }

    public void Clear()
    {
        // Removing from the end through RemoveAt raises ItemRemoved for generated points too and
        // takes the handlers off each control point.
        for (int i = Count - 1; i >= 0; i--)
        {
            RemoveAt(i);
        }
    }

    public bool Contains(Point item)
    {
        return innerList.IndexOf(item) >= 0;
    }

    public void CopyTo(Point[] array, int arrayIndex)
    {
        innerList.CopyTo(array, arrayIndex);
    }

    public int Count
    {
        get
        {
            return innerList.Count;
        }
    }

    public bool IsReadOnly
    {
        get
        {
            return false;
        }
    }

    public bool Remove(Point item)
    {
        if (item == null)
        {
            throw new ArgumentNullException();
        }

        if (!ReferenceEquals(item.Note, Owner))
        {
            throw new ArgumentException();
        }

        if (!item.ControlPoint)
        {
            throw new ArgumentException();
        }

        int index = innerList.IndexOf(item);

        if (index < 0)
        {
            return false;
        }

        // Generated points on both sides go first; afterwards the item sits at previous + 1, or
        // still at index when no earlier control point exists (previous and index both 0).
        int next = GetNextControlPoint(index);

        if (next > index)
        {
            Remove(index);
        }

        int previous = GetPreviousControlPoint(index);

        if (previous < index)
        {
            Remove(previous);
        }

        RemoveAt(previous < index ? previous + 1 : previous);

        // Only a point that sat between two control points leaves a gap, rebuilt from previous to
        // the following control point, now adjacent.
        if (previous < index && index < next)
        {
            Generate(previous);
        }

        return true;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return innerList.GetEnumerator();
    }

    public IEnumerator<Point> GetEnumerator()
    {
        return innerList.GetEnumerator();
    }

    #endregion
    #region Events

    private EventHandler itemAdded;
    private EventHandler itemRemoved;

    /// <summary>
    /// Occurs when an item has been added to the collection.
    /// </summary>
    public event EventHandler ItemAdded
    {
        // The combined delegate is stored only if the field still holds the value read; otherwise
        // the loop retries with the newer value.
        add
        {
            EventHandler oldHandler, tempHandler = itemAdded;

            do
            {
                oldHandler = tempHandler;

                EventHandler newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
                tempHandler = System.Threading.Interlocked.CompareExchange
                    (ref itemAdded, newHandler, oldHandler);
            }
            while (tempHandler != oldHandler);
        }
        remove
        {
            EventHandler oldHandler, tempHandler = itemAdded;

            do
            {
                oldHandler = tempHandler;

                EventHandler newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
                tempHandler = System.Threading.Interlocked.CompareExchange
                    (ref itemAdded, newHandler, oldHandler);
            }
            while (tempHandler != oldHandler);
        }
    }

    /// <summary>
    /// Occurs when an item has been removed from the collection.
    /// </summary>
    public event EventHandler ItemRemoved
    {
        add
        {
            EventHandler oldHandler, tempHandler = itemRemoved;

            do
            {
                oldHandler = tempHandler;

                EventHandler newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
                tempHandler = System.Threading.Interlocked.CompareExchange
                    (ref itemRemoved, newHandler, oldHandler);
            }
            while (tempHandler != oldHandler);
        }
        remove
        {
            EventHandler oldHandler, tempHandler = itemRemoved;

            do
            {
                oldHandler = tempHandler;

                EventHandler newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
                tempHandler = System.Threading.Interlocked.CompareExchange
                    (ref itemRemoved, newHandler, oldHandler);
            }
            while (tempHandler != oldHandler);
        }
    }

    #endregion
    #region inner List

    /// <summary>
    /// Holds control and generated points in play-position order, with generated points only
    /// between two control points; the control point lookups rely on this.
    /// </summary>
    private List<Point> innerList = new List<Point>();

    private void Insert(int index, Point item)
    {
        innerList.Insert(index, item);

        // Only control points drive interpolation, so generated points get no handlers.
        if (item.ControlPoint)
        {
            item.PitchChanged += new EventHandler(Refresh);
            item.PlayPositionChanged += new EventHandler(Refresh);
            item.Regenerated += new EventHandler(Regenerate);
        }

        if (itemAdded != null)
        {
            // The sender is the point itself; the Note and Sheet handlers cast it back to Point.
            itemAdded(item, EventArgs.Empty);
        }
    }

    private void RemoveAt(int index)
    {
        Point item = innerList[index];

        innerList.RemoveAt(index);

        if (item.ControlPoint)
        {
            item.PitchChanged -= new EventHandler(Refresh);
            item.PlayPositionChanged -= new EventHandler(Refresh);
            item.Regenerated -= new EventHandler(Regenerate);
        }

        if (itemRemoved != null)
        {
            itemRemoved(item, EventArgs.Empty);
        }
    }

    #endregion
    #region Methods

    /// <summary>
    /// Re-spreads the points strictly between from and to without changing their count; for from 2
    /// and to 6, points 3, 4 and 5 get fractions 0.25, 0.5 and 0.75.
    /// </summary>
    private void Refresh(int from, int to)
    {
        int num = to - from;

        for (int i = 1; i < num; i++)
        {
            float fraction = (float)i / num;

            RefreshPoint(innerList[from + i], innerList[from], innerList[to], fraction);
        }
    }

    /// <summary>
    /// Expects from + 1 to be the next control point, so callers clear the gap with Remove(from)
    /// first.
    /// </summary>
    private void Generate(int from)
    {
        Point start = innerList[from];
        Point end = innerList[from + 1];

        // Example: a pitch difference of 2 over 1.5 seconds with BaseTime 1.5 seconds gives 2 * (2
        // + 10 * 1) = 24, so step is 25 and 24 points go in at fractions 1/25 to 24/25.
        int step = (int)Math.Ceiling(GetDistance(start.Pitch - end.Pitch,
            end.PlayPosition - start.PlayPosition, BaseTime)) + 1;

        for (int i = 1; i < step; i++)
        {
            // The point is positioned before Insert, so its own play-position normalization finds
            // it outside the list and does not clamp it to neighbours.
            Insert(from + i, RefreshPoint(new Point(Owner, false), start, end, (float)i / step));
        }
    }

    /// <summary>
    /// Deletes the run of generated points after from, stopping at the next control point or the
    /// list's end.
    /// </summary>
    private void Remove(int from)
    {
        int current = from + 1;
        
        while (current < innerList.Count && !innerList[current].ControlPoint)
        {
            RemoveAt(current);
        }
    }

    /// <summary>
    /// With from at 1 s and pitch 0, to at 2 s and pitch 4, and t 0.25, the point lands at 1.25 s
    /// with pitch 1; the Pitch setter then clamps to the point's limit.
    /// </summary>
    public static Point RefreshPoint(Point point, Point from, Point to, float t)
    {
        point.PlayPosition = from.PlayPosition +
            new TimeSpan((long)((int)(t * (to.PlayPosition - from.PlayPosition).Ticks)));
        point.Pitch = (1f - t) * from.Pitch + t * to.Pitch;

        return point;
    }

    /// <summary>
    /// Larger pitch gaps and longer spans, measured in units of speed, give larger counts; the sum
    /// is doubled.
    /// </summary>
    public static float GetDistance(double indexDelta, TimeSpan elapsedTime, TimeSpan speed)
    {
        return 2f * (float)(Math.Abs(indexDelta) + 10d * Math.Abs(elapsedTime.Ticks) / speed.Ticks);
    }

    /// <summary>
    /// When no control point follows, the result is Count - 1, which under this list's ordering is
    /// current itself, so callers test next &gt; current.
    /// </summary>
    public int GetNextControlPoint(int current)
    {
        if (current < 0 || current >= Count)
        {
            throw new ArgumentOutOfRangeException();
        }

        int next = current + 1;

        for (; next < innerList.Count && !innerList[next].ControlPoint; next++)
        {
        }

        return Math.Min(next, innerList.Count - 1);
    }

    /// <summary>
    /// When no earlier control point exists the result is 0, which is current itself for the front
    /// point; callers test previous &lt; current.
    /// </summary>
    public int GetPreviousControlPoint(int current)
    {
        if (current < 0 || current >= Count)
        {
            throw new ArgumentOutOfRangeException();
        }

        int previous = current - 1;

        for (; previous >= 0 && !innerList[previous].ControlPoint; previous--)
        {
        }

        return Math.Max(previous, 0);
    }

    public int IndexOf(Point item)
    {
        return innerList.IndexOf(item);
    }

    #endregion
    #region Event Handlers

    /// <summary>
    /// Runs when a control point's pitch or play position changes; moves the neighbouring generated
    /// points on both sides without rebuilding them.
    /// </summary>
    private void Refresh(object sender, EventArgs e)
    {
        Point item = sender as Point;

        int index = innerList.IndexOf(item);

        int previous = GetPreviousControlPoint(index);
        if (previous < index)
        {
            Refresh(previous, index);
        }

        int next = GetNextControlPoint(index);
        if (next > index)
        {
            Refresh(index, next);
        }
    }

    /// <summary>
    /// Same rebuild as in Add, run when a point raises Regenerated, so each gap's point count
    /// follows the new distance.
    /// </summary>
    private void Regenerate(object sender, EventArgs e)
    {
        Point item = sender as Point;

        int index = innerList.IndexOf(item);

        int next = GetNextControlPoint(index);
        if (next > index)
        {
            Remove(index);
            Generate(index);
        }

        int previous = GetPreviousControlPoint(index);
        if (previous < index)
        {
            Remove(previous);
            Generate(previous);
        }
    }

    #endregion
}
}
