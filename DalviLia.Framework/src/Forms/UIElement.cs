/*
 * Elements built without an argument pass the shared static ScreenManager to Control, and
 * recompute Size when AutoSize or Size changes.
 */
using DalviLia.Framework.Input.Touch;

namespace DalviLia.Framework.Forms
{
    public class UIElement : Control
    {
        internal static ScreenManager screenManager;

        public UIElement() : base(screenManager)
        {
            AutoSizeChanged += (o, e) => Size = Resize();
            SizeChanged += (o, e) => Size = Resize();
        }
    }
}
