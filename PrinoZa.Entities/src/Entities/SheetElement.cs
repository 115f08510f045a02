using System;

namespace PrinoZa.Entities
{
/// <summary>
/// Represents an element of a sheet of music associated with a point in time.
/// </summary>
/// <typeparam name="T">
/// The type of the element.
/// </typeparam>
public abstract class SheetElement<T> : IComparable, IComparable<T>
    where T : SheetElement<T>
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SheetElement{T}"/> class.
    /// </summary>
    /// <param name="sheet">
    /// The sheet where the element belongs to.
    /// </param>
    /// <param name="playPosition">
    /// The associated position in time.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="sheet"/> is a null reference.
    /// </exception>
    public SheetElement(Sheet sheet, TimeSpan playPosition)
    {
        // The element is bound to one sheet for its whole life, since the sheet setter is private
        // and set only here.
        if (sheet == null)
        {
            throw new ArgumentNullException("sheet");
        }

        this.Sheet = sheet;
        // The backing field is written directly so that construction never touches the sorted
        // collection or raises PlayPositionChanged.
        this.playPosition = playPosition;
    }

    #endregion
    #region Fields

    private TimeSpan playPosition = TimeSpan.Zero;

    #endregion
    #region Methods

    /// <summary>
    /// Compares the current instance with another object of the same type.
    /// </summary>
    /// <returns>
    /// A value that indicates the relative order of the objects being compared.
    /// </returns>
    /// <param name="obj">
    /// An object to compare with this instance.
    /// </param>
    public int CompareTo(object obj)
    {
        // A null reference sorts before every element, matching the usual IComparable contract.
        if (obj == null)
        {
            return 1;
        }

        // Throws InvalidCastException when obj is not a T.
        return CompareTo((T)obj);
    }

    /// <summary>
    /// Compares the current instance with another object of the same type.
    /// </summary>
    /// <returns>
    /// A value that indicates the relative order of the objects being compared.
    /// </returns>
    /// <param name="other">
    /// An object to compare with this instance.
    /// </param>
    public int CompareTo(T other)
    {
        // Ordering is by play position only, so two elements at the same time compare as equal.
        return PlayPosition.CompareTo(other.PlayPosition);
    }

    private void UpdatePlayPosition(TimeSpan playPosition)
    {
        // With no collection the field is never updated, so the value only changes while a
        // collection exists.
        if (Collection != null)
        {
            // The sorted list places items by play position, so the item is taken out before the
            // key changes and put back afterwards; changing the key in place would leave it at a
            // stale index.
            bool removed = Collection.innerList.Remove((T)this);

            this.playPosition = playPosition;

            // Only an element that was already in the collection is put back, so a detached
            // element is never added by a position change.
            if (removed)
            {
                Collection.innerList.Add((T)this);
            }
        }
    }

    #endregion
    #region Events

    private EventHandler playPositionChanged;

    /// <summary>
    /// Occurs when the play position of the element has changed.
    /// </summary>
    public event EventHandler PlayPositionChanged 
    {
        add
        {
            // Lock-free subscription: retry until no other thread has replaced the delegate
            // between the read and the swap.
            EventHandler oldHandler, tempHandler = playPositionChanged;

            do
            {
                oldHandler = tempHandler;

                EventHandler newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
                tempHandler = System.Threading.Interlocked.CompareExchange
                    (ref playPositionChanged, newHandler, oldHandler);
            }
            while (tempHandler != oldHandler);
        }
        remove
        {
            EventHandler oldHandler, tempHandler = playPositionChanged;

            do
            {
                oldHandler = tempHandler;

                EventHandler newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
                tempHandler = System.Threading.Interlocked.CompareExchange
                    (ref playPositionChanged, newHandler, oldHandler);
            }
            while (tempHandler != oldHandler);
        }
    }

    #endregion
    #region Properties

    /// <summary>
    /// Gets the collection of the sheet where the element belongs to.
    /// </summary>
    public abstract SheetCollection<T> Collection
    {
        get;
    }

    /// <summary>
    /// Gets the sheet where the element belongs to.
    /// </summary>
    public Sheet Sheet
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets or sets the associated position in time.
    /// </summary>
    public virtual TimeSpan PlayPosition
    {
        get
        {
            return playPosition;
        }
        set
        {
            if (playPosition != value)
            {
                // The event fires after the re-sort, so handlers see the element already at its
                // new index.
                UpdatePlayPosition(value);

                if (playPositionChanged != null)
                {
                    playPositionChanged(this, EventArgs.Empty);
                }
            }
        }
    }

    #endregion
}
}
