using System;
using Microsoft.Xna.Framework;

namespace PrinoZa.Entities
{
/// <summary>
/// Represents an element of a note.
/// </summary>
public class Point : SheetElement<Point>
{
    #region Constants

    /// <summary>
    /// The normalization limit for <see cref="Pitch"/>.
    /// </summary>
    public const int PitchLimit = 6;

    #endregion
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="Point"/> class.
    /// </summary>
    /// <param name="note">
    /// The note where this point belongs to.
    /// </param>
    /// <param name="controlPoint">
    /// If this point is used to guide drawing.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="note"/> is a null reference.
    /// </exception>
    public Point(Note note, bool controlPoint)
        : this(note, controlPoint, TimeSpan.Zero, 0f)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Point"/> class.
    /// </summary>
    /// <param name="note">
    /// The note where this point belongs to.
    /// </param>
    /// <param name="controlPoint">
    /// If this point is used to guide drawing.
    /// </param>
    /// <param name="playPosition">
    /// The associated position in time.
    /// </param>
    /// <param name="pitch">
    /// The associated position in space.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="note"/> is a null reference.
    /// </exception>
    public Point(Note note, bool controlPoint, TimeSpan playPosition, float pitch)
        : base(note.Sheet, playPosition)
    {
        // This check runs after base(note.Sheet, ...) has already dereferenced note, so a null
        // note fails there first.
        if(note == null)
        {
            throw new ArgumentNullException();    
        }

        // The old values start equal to the current ones and are reset on every Regenerate.
        OldPitch = pitch;
        OldPlayPosition = playPosition;
        // Note is still null while the base constructor runs, so the position passed there is not
        // normalized.
        Note = note;
        Pitch = pitch;
        ControlPoint = controlPoint;
    }

    #endregion
    #region Hidden Fields

    private float pitch;

    #endregion
    #region Methods

    private TimeSpan Normalize(TimeSpan playPosition)
    {
        long ticks = playPosition.Ticks;

        if (Note != null)
        {
            // A point not yet in its note's collection keeps the requested time unchanged.
            int current = Note.Points.IndexOf(this);

            if (current >= 0)
            {
                // When there is no neighboring control point, the lookups return the point's own
                // index or an end index; the reference checks skip clamping against itself.
                Point previous = Note.Points[Note.Points.GetPreviousControlPoint(current)];
                Point next = Note.Points[Note.Points.GetNextControlPoint(current)];

                if (!ReferenceEquals(previous, this))
                {
                    TimeSpan previousPlayPosition = previous.PlayPosition;

                    // A point cannot move before the previous control point or after the next one,
                    // which keeps the point order valid.
                    ticks = Math.Max(previousPlayPosition.Ticks, ticks);
                }

                if (!ReferenceEquals(next, this))
                {
                    ticks = Math.Min(next.PlayPosition.Ticks, ticks);
                }
            }
        }

        return new TimeSpan(ticks);
    }

    private float Normalize(float pitch)
    {
        // Pitch is clamped to -6..6, so 7.5 becomes 6 before the change check.
        return MathHelper.Clamp(pitch, -PitchLimit, PitchLimit);
    }

    /// <summary>
    /// Recalculates control points.
    /// </summary>
    public void Regenerate()
    {
        // Subscribers rebuild the in-between points before the old values are updated, so they can
        // still read the pre-change pitch and position.
        if (regenerated != null)
        {
            regenerated(this, EventArgs.Empty);
        }

        OldPitch = Pitch;
        OldPlayPosition = PlayPosition;
    }

    #endregion
    #region Events

    private EventHandler pitchChanged;
    private EventHandler regenerated;

    /// <summary>
    /// Occurs when the position in space of the element has changed.
    /// </summary>
    public event EventHandler PitchChanged
    {
        add
        {
            EventHandler oldHandler, tempHandler = pitchChanged;

            do
            {
                oldHandler = tempHandler;

                EventHandler newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
                tempHandler = System.Threading.Interlocked.CompareExchange
                    (ref pitchChanged, newHandler, oldHandler);
            }
            while (tempHandler != oldHandler);
        }
        remove
        {
            EventHandler oldHandler, tempHandler = pitchChanged;

            do
            {
                oldHandler = tempHandler;

                EventHandler newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
                tempHandler = System.Threading.Interlocked.CompareExchange
                    (ref pitchChanged, newHandler, oldHandler);
            }
            while (tempHandler != oldHandler);
        }
    }

    /// <summary>
    /// Occurs when a control point has been recalculated.
    /// </summary>
    public event EventHandler Regenerated
    {
        add
        {
            EventHandler oldHandler, tempHandler = regenerated;

            do
            {
                oldHandler = tempHandler;

                EventHandler newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
                tempHandler = System.Threading.Interlocked.CompareExchange
                    (ref regenerated, newHandler, oldHandler);
            }
            while (tempHandler != oldHandler);
        }
        remove
        {
            EventHandler oldHandler, tempHandler = regenerated;

            do
            {
                oldHandler = tempHandler;

                EventHandler newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
                tempHandler = System.Threading.Interlocked.CompareExchange
                    (ref regenerated, newHandler, oldHandler);
            }
            while (tempHandler != oldHandler);
        }
    }

    #endregion
    #region Properties

    /// <summary>
    /// Gets the old pitch.
    /// </summary>
    internal float OldPitch
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets the old playing position.
    /// </summary>
    internal TimeSpan OldPlayPosition
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets the note where this point belongs to.
    /// </summary>
    public Note Note
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets if this point is used to guide drawing.
    /// </summary>
    public bool ControlPoint
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets the collection of the sheet where the point belongs to.
    /// </summary>
    public override SheetCollection<Point> Collection
    {
        get
        {
            if (Sheet == null)
            {
                return null;
            }

            return Sheet.Points;
        }
    }

    /// <summary>
    /// Gets or sets the associated position in time.
    /// </summary>
    public override TimeSpan PlayPosition
    {
        get
        {
            return base.PlayPosition;
        }
        set
        {
            base.PlayPosition = Normalize(value);
        }
    }

    /// <summary>
    /// Gets or sets the associated position in space.
    /// </summary>
    public float Pitch
    {
        get
        {
            return pitch;
        }
        set
        {
            value = Normalize(value);

            // The event fires only when the clamped value actually differs, so setting 8 while
            // already at 6 raises nothing.
            if (pitch != value)
            {
                pitch = value;

                if (pitchChanged != null)
                {
                    pitchChanged(this, EventArgs.Empty);
                }
            }
        }
    }

    #endregion
}
}
