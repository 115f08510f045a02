/*
 * Adds a Sprite to a corner controller, raising a change notification only when a different sprite
 * reference is assigned; subclasses set it in Initialize.
 */
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.MenuLayer.Screens;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

namespace PrinoZa.MenuLayer.Controllers.Corners
{
	public abstract class SpriteCornerController : CornerController
	{
		private Sprite sprite;
		public Sprite Sprite
		{
			get
			{
				return this.sprite;
			}
			set
			{
				if (this.sprite != value)
				{
					this.sprite = value;
					this.OnPropertyChanged();
				}
			}
		}

		protected SpriteCornerController(Menu menu) : base(menu) { }
	}
}
