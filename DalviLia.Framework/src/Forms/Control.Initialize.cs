/*
 * Initializes a control tree. InitializeControl runs this control's Initialize, which by default
 * loads content, then recursively initializes each child not yet initialized. Only after that does
 * it set Initialized, whose change event triggers a size recalculation.
 */
using System;

namespace DalviLia.Framework.Forms
{
	partial class Control
	{
		private bool initialized;
		public bool Initialized
		{
			get { return initialized; }
			private set
			{
				if (initialized != value)
				{
					initialized = value;
					if (InitializedChanged != null) InitializedChanged(this, EventArgs.Empty);
				}
			}
		}
		public event EventHandler InitializedChanged;

		public virtual void Initialize()
		{
			LoadContent();
		}

		public void InitializeControl()
		{
			Initialize();
			for (int i = 0; i < Controls.innerList.Count; i++)
				if (!Controls.innerList[i].Initialized) Controls.innerList[i].InitializeControl();
			Initialized = true;
		}

		protected virtual void LoadContent()
		{
		}
	}
}
