/*
 * Computes the source rectangle that crops a texture to a desired aspect ratio, so drawing that
 * part into the desired size fills it without distortion.
 */
using Microsoft.Xna.Framework;

namespace PrinoZa.Entities
{
    public static class FillRectangle
    {
        #region Public Methods

        public static Rectangle Get(int desiredWidth, int desiredHeight, int textureWidth, int textureHeight)
        {
            float scaleWidth = (float)desiredWidth / (float)desiredHeight; //the size wer're trying to scalet to
            float textureWidths = (float)textureWidth / (float)textureHeight; //the size we are scaling

            // The texture is wider than wanted, so the full height is kept and a centred slice is
            // taken. For example, desired 122x104 (ratio about 1.173) on a 300x200 texture gives
            // width 234 and the rectangle (33, 0, 234, 200).
            if (textureWidths > scaleWidth)
            {
                int newWidth = (int)(textureHeight * scaleWidth);
                return new Rectangle((textureWidth - newWidth) / 2, 0, newWidth, textureHeight);
            }
            else
            {
                // Otherwise the full width is kept, the crop is anchored at the top and the height
                // becomes width divided by the ratio. For example, 200x300 gives (0, 0, 200, 170).
                return new Rectangle(0, 0, textureWidth, (int)((textureHeight * textureWidths) / scaleWidth));
            }
        }

        #endregion
    }
}
