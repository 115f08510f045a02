using System;
using System.Collections;
using System.Collections.Generic;

namespace DalviLia.Framework.Forms
{
	/// <summary>
	/// Represents a collection of touch identifiers currently selecting a
	/// <see cref="Control"/>.
	/// </summary>
	public sealed class SelectionCollection : IEnumerable<int>
	{
		private List<int> innerList;

		public int this[int index]
		{
			get
			{
				return this.innerList[index];
			}
		}
		
		public int Count
		{
			get
			{
				return this.innerList.Count;
			}
		}
		
		public Control Owner
		{
			get;
			private set;
		}

		internal SelectionCollection(Control owner)
		{
			this.Owner = owner;
			this.innerList = new List<int>();
			// The list is kept in step with the owner's own Selected and Deselected events, so it
			// is changed only through them.
			this.Owner.Selected += this.Add;
			this.Owner.Deselected += this.Remove;
		}

		private void Add(object sender, SelectionEventArgs e)
		{
			// A repeated id is added again, and each Remove takes out only one copy.
			this.innerList.Add(e.Id);
		}

		private void Remove(object sender, SelectionEventArgs e)
		{
			// Removing an id that is not present does nothing.
			this.innerList.Remove(e.Id);
		}
		
		public bool Contains(int id)
		{
			return this.innerList.Contains(id);
		}
		
		public int IndexOf(int id)
		{
			return this.innerList.IndexOf(id);
		}
		
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.innerList.GetEnumerator();
		}

		IEnumerator<int> IEnumerable<int>.GetEnumerator()
		{
			return this.innerList.GetEnumerator();
		}
	}
	
	/// <summary>
	/// Provides data for a <see cref="Control.Selected"/> event.
	/// </summary>
	public class SelectionEventArgs : EventArgs
	{
		public int Id
		{
			get;
			private set;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectionEventArgs"/> class.
		/// </summary>
		/// <param name="id">The consumable identifier used for gestures and tappable
		/// event routing.</param>
		public SelectionEventArgs(int id)
		{
			this.Id = id;
		}
	}
}
