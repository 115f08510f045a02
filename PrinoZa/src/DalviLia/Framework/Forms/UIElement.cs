/*
 * Base for framework controls, each constructed with the shared static screenManager, which
 * recompute Size through Resize whenever AutoSize or Size changes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework.Input.Touch;
using Vector2 = Microsoft.Xna.Framework.Vector2;

namespace DalviLia.Framework.Forms
{
    public class UIElement : Control
    {
		internal static ScreenManager screenManager;
		
		public UIElement()
			: base(screenManager)
		{
			AutoSizeChanged += (param0, param1) => Size = Resize();
			SizeChanged += (param0, param1) => Size = Resize();
		}
    }
}
