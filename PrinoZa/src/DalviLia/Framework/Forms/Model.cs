/*
 * Holds one value and raises PropertyChanged when a different reference is assigned.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using DalviLia.Framework;
using DalviLia.Framework.Forms;

namespace DalviLia.Framework.Forms
{
	public class Model<T> : INotifyPropertyChanged
	{
		#region Fields

		private T value;

		#endregion

		#region Properties

		public T Value
		{
			get
			{
				return value;
			}
			set
			{
				// The comparison is by reference. A value-type T is boxed for the check, so every
				// assignment counts as a change. The constructor's assignment fires before any
				// handler can be attached.
				if (Object.ReferenceEquals(this.value, value))
					return;
				this.value = value;
				if (PropertyChanged != null)
					PropertyChanged(this, EventArgs.Empty);
			}
		}

		#endregion

		#region Events

		public event EventHandler PropertyChanged;

		#endregion

		#region Initialization

		public Model(T value)
		{
			Value = value;
		}

		#endregion
	}
}
