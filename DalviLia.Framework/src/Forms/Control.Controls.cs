/*
 * Holds the child collection and the parent link. Parent can be set only inside this assembly, and
 * ParentChanged fires only when the reference differs.
 */
using System;

namespace DalviLia.Framework.Forms
{
	partial class Control
	{
		public ControlCollection Controls { get; private set; }

		private Control parent;
		public Control Parent
		{
			get { return parent; }
			internal set
			{
				if (parent != value)
				{
					parent = value;
					if (ParentChanged != null) ParentChanged(this, EventArgs.Empty);
				}
			}
		}
		public event EventHandler ParentChanged;
	}
}
