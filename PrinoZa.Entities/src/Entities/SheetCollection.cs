using System;
using System.Collections;
using System.Collections.Generic;

using DalviLia.Framework.Collections.Generic;
using DalviLia.Framework.Forms;

namespace PrinoZa.Entities
{
/// <summary>
/// Represents a sorted collection of sheet elements.
/// </summary>
/// <typeparam name="T">
/// Type of the collection.
/// </typeparam>
public class SheetCollection<T> : ICollection<T>, INotifyPropertyChanged
    where T : SheetElement<T>
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SheetCollection{T}"/> class.
    /// </summary>
    /// <param name="owner">
    /// Sheet where the collection belongs to.
    /// </param>
    public SheetCollection(Sheet owner)
    {
        this.Owner = owner;
    }

    #endregion
    #region Fields

    /// <summary>
    /// Internal so SheetElement can remove and re-add an element when its sort key changes.
    /// </summary>
    internal SortedCollection<T> innerList = new SortedCollection<T>();

    #endregion
    #region ICollection

    /// <summary>
    /// Adds an element to the collection.
    /// </summary>
    /// <param name="item">
    /// A value indicating the element to add.
    /// </param>
    /// <exception cref="ArgumentException">
    /// <paramref name="item"/>'s collection is not the collection on which this method is called.
    /// </exception>
    public void Add(T item)
    {
        // The element must already report this collection as its own, which ties each element to
        // its sheet's collection.
        if (item.Collection != this)
        {
            throw new ArgumentException();
        }

        // Items are kept sorted by play position.
        innerList.Add(item);

        if (itemAdded != null)
        {
            itemAdded(item, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Removes all elements from the collection.
    /// </summary>
    public void Clear()
    {
        // Removal events fire for every element before the list is emptied, so handlers still see
        // the full collection.
        foreach (T element in innerList)
        {
            if (itemRemoved != null)
            {
                itemRemoved(element, EventArgs.Empty);
            }
        }

        innerList.Clear();
    }

    /// <summary>
    /// Determines whether the collection contains a specific element.
    /// </summary>
    /// <returns>
    /// true if <paramref name="item"/> is found in the collection; otherwise, false.
    /// </returns>
    /// <param name="item">
    /// An element to locate in the collection.
    /// </param>
    public bool Contains(T item)
    {
        return innerList.Contains(item);
    }

    /// <summary>
    /// Copies the elements of the collection to an array.
    /// </summary>
    /// <param name="array">
    /// The destination array.
    /// </param>
    /// <param name="arrayIndex">
    /// The zero-based index in the destination to start copying the elements to.
    /// </param>
    public void CopyTo(T[] array, int arrayIndex)
    {
        innerList.CopyTo(array, arrayIndex);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return innerList.GetEnumerator();
    }

    public IEnumerator<T> GetEnumerator()
    {
        return innerList.GetEnumerator();
    }

    /// <summary>
    /// Removes a specific element from the collection.
    /// </summary>
    /// <returns>
    /// true if <paramref name="item"/> was successfully removed from the collection; otherwise, false.
    /// </returns>
    /// <param name="item">
    /// An element to remove from the collection.
    /// </param>
    /// <exception cref="ArgumentException">
    /// <paramref name="item"/>'s collection is not the collection on which this method is called.
    /// </exception>
    public bool Remove(T item)
    {
        if (item.Collection != this)
        {
            throw new ArgumentException();
        }

        // The event fires only when something was actually removed.
        if (innerList.Remove(item))
        {
            if (itemRemoved != null)
            {
                itemRemoved(item, EventArgs.Empty);
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion
    #region Properties

    /// <summary>
    /// Gets the number of elements contained in the collection.
    /// </summary>
    public int Count
    {
        get
        {
            return innerList.Count;
        }
    }

    /// <summary>
    /// Gets if the collection is read-only.
    /// </summary>
    public bool IsReadOnly
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Gets the element at the specified index.
    /// </summary>
    /// <param name="index">
    /// The zero-based index of the element to get.
    /// </param>
    /// <returns>
    /// The element at the specified index.
    /// </returns>
    public T this[int index]
    {
        get
        {
            return innerList[index];
        }
    }

    /// <summary>
    /// Gets the sheet where the collection belongs to.
    /// </summary>
    public Sheet Owner
    {
        get;
        private set;
    }

    #endregion
    #region Methods

    public int IndexOf(T item)
    {
        return innerList.IndexOf(item);
    }

    #endregion
    #region Events

    private EventHandler itemAdded;
    private EventHandler itemRemoved;
    /// <summary>
    /// PropertyChanged is declared but never raised here.
    /// </summary>
    private EventHandler propertyChanged;

    /// <summary>
    /// Occurs when an item has been added to the collection.
    /// </summary>
    public event EventHandler ItemAdded
    {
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

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event EventHandler PropertyChanged
    {
        add
        {
            EventHandler oldHandler, tempHandler = propertyChanged;

            do
            {
                oldHandler = tempHandler;

                EventHandler newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
                tempHandler = System.Threading.Interlocked.CompareExchange
                    (ref propertyChanged, newHandler, oldHandler);
            }
            while (tempHandler != oldHandler);
        }
        remove
        {
            EventHandler oldHandler, tempHandler = propertyChanged;

            do
            {
                oldHandler = tempHandler;

                EventHandler newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
                tempHandler = System.Threading.Interlocked.CompareExchange
                    (ref propertyChanged, newHandler, oldHandler);
            }
            while (tempHandler != oldHandler);
        }
    }

    #endregion
}
}
