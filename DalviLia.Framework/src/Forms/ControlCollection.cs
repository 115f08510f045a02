/*
 * Keeps an owner control's ordered list of child controls and ties list membership to each child's
 * Parent. Every add, insert and indexer write goes through Insert, which rejects null,
 * already-parented and circular children, sets Parent to the owner and initializes the child if
 * the owner already is. Every removal goes through RemoveAt, which clears Parent. Enumeration,
 * copying and IndexOf read the inner list directly.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace DalviLia.Framework.Forms
{
    public sealed class ControlCollection : IList<Control>, ICollection
    {
        #region Internal Fields

        /// <summary>
        /// Visible to the whole assembly; changes made directly to this list skip the Parent
        /// bookkeeping done by Insert and RemoveAt.
        /// </summary>
        internal List<Control> innerList = new List<Control>();

        #endregion

        #region Public Properties

        public Control this[int index]
        {
            get { return innerList[index]; }
            set
            {
                // The old control is detached first, so writing the same control back to its own
                // slot passes Insert's already-parented check.
                RemoveAt(index);
                Insert(index, value);
            }
        }

        public int Count
        {
            get { return innerList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool IsSynchronized 
        {
            get { return false; }
        }
        
        public Control Owner { get; private set; }
        
        public object SyncRoot
        {
            get { return this; }
        }

        #endregion

        #region Constructors

        internal ControlCollection(Control owner)
        {
            Owner = owner;
        }

        #endregion

        #region Public Methods

        public void Add(Control item)
        {
            Insert(innerList.Count, item);
        }

        public void Clear()
        {
            // Walks from the end so each RemoveAt leaves the lower indices unchanged.
            for (int i = innerList.Count - 1; i >= 0; i--)
            {
                RemoveAt(i);
            }
        }

        public bool Contains(Control item)
        {
            // Membership is judged by the control's Parent rather than by searching the list;
            // Insert and RemoveAt keep the two in step.
            return item.Parent == Owner;
        }

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)innerList).CopyTo(array, index);
        }

        public void CopyTo(Control[] array, int arrayIndex)
        {
            innerList.CopyTo(array, arrayIndex);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)innerList).GetEnumerator();
        }

        public IEnumerator<Control> GetEnumerator()
        {
            return ((IEnumerable<Control>)innerList).GetEnumerator();
        }

        public int IndexOf(Control item)
        {
            return innerList.IndexOf(item);
        }

        public void Insert(int index, Control item)
        {
            if (item == null) throw new ArgumentNullException("item", "The object assigned to the value parameter is not a Control.");
            // A control belongs to at most one collection at a time, so it must be removed from
            // its old one first.
            if (item.Parent != null) throw new ArgumentException("Control is already in a collection.", "item");
            if (item.Controls.Count > 0)
            {
                // Climbs from the owner through its ancestors; if the new control is among them,
                // adding it would form a loop.
                for (Control parent = Owner; parent != null; parent = parent.Parent)
                {
                    if (parent == item) throw new ArgumentException("A circular control reference has been made. A control cannot be owned by or parented to itself.", "item");
                }
            }
            innerList.Insert(index, item);
            item.Parent = Owner;
            // A child added to an already-initialized owner is initialized at once; a child that
            // is already initialized is not initialized again.
            if (Owner.Initialized && !item.Initialized) item.InitializeControl();
        }

        public bool Remove(Control item)
        {
            var index = innerList.IndexOf(item);
            // When the control is not in the list, nothing changes and the method returns false.
            if (index >= 0) RemoveAt(index);
            return index >= 0;
        }

        public void RemoveAt(int index)
        {
            var item = innerList[index];
            innerList.RemoveAt(index);
            item.Parent = null;
        }

        #endregion
    }
}
