/*
 * Runs the per-frame update down the control tree. UpdateControl calls this control's Update, then
 * recurses into each enabled child in list order, so a disabled child skips its whole subtree. The
 * control it is first called on is updated even if it is disabled.
 */
using Microsoft.Xna.Framework;
using System;

namespace DalviLia.Framework.Forms
{
	partial class Control
	{
		private bool enabled = true;

		[Obsolete("UpdateOrder is not supported any longer.")]
		public int UpdateOrder
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public bool Enabled
		{
			get { return enabled; }
			set
			{
				if (enabled != value)
				{
					enabled = value;
					if (EnabledChanged != null) this.EnabledChanged(this, EventArgs.Empty);
				}
			}
		}
		public event EventHandler<EventArgs> UpdateOrderChanged;
		public event EventHandler<EventArgs> EnabledChanged;

		public virtual void Update(GameTime gameTime)
		{
		}

		public void UpdateControl(GameTime gameTime)
		{
			Update(gameTime);
			for (int i = 0; i < Controls.innerList.Count; i++)
				if (Controls.innerList[i].Enabled)
					Controls.innerList[i].UpdateControl(gameTime);
		}
	}
}
