/*
 * Builds an overlay on the given layer with one corner control per controller, picked by the
 * controller's runtime type; controllers of any other type get no control.
 */
using DalviLia.Framework.Forms;
using PrinoZa.MenuLayer.Controllers.Corners;
using PrinoZa.MenuLayer.Screens.Corner;

namespace PrinoZa.MenuLayer.Screens
{
    public class CornerOverlay : Overlay
    {
        public CornerOverlay(CornerController[] corners, Layer layer) : base(layer)
        {
            for (var i = 0; i < corners.Length; i++)
            {
                // The sprite check runs first, so a controller matching both types gets a sprite
                // control.
                if (corners[i] is SpriteCornerController)
                    Controls.Add(new SpriteCornerControl(corners[i] as SpriteCornerController));
                else if (corners[i] is CoinCornerController)
                    Controls.Add(new CoinCornerControl(corners[i] as CoinCornerController));
            }
        }
    }
}
