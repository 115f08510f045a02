/*
 * Draws textures, sprites, text and animations through a SpriteBatch under a 2D transform matrix
 * without passing that matrix to the batch itself. Each full overload decomposes the matrix with
 * Matrix2D.Decompose and moves the position through Vector2.Transform. It adds the matrix rotation
 * to the per-call rotation and multiplies the matrix scale into the per-call scale. It then hands
 * everything to the plain SpriteBatch call or to the framework's Graphics helpers. The short
 * overloads fill in defaults and forward to the full ones.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Text;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Text;

namespace DalviLia.Framework.Forms
{
    public static class SpriteBatchExtensions
    {
        #region Methods

        public static void Draw(this SpriteBatch spriteBatch, Matrix transformMatrix, Texture2D texture, Vector2 position, Color color)
        {
            // Defaults: no source rectangle, no rotation, origin at zero, scale 1, no effects and
            // layer depth 0.
            SpriteBatchExtensions.Draw(spriteBatch, transformMatrix, texture, position, null, color, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
        }

        public static void Draw(this SpriteBatch spriteBatch, Matrix transformMatrix, Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            float matrixScale, matrixRotation;
            Vector2 matrixTranslation;
            // Only scale and rotation are used from the decomposition; the translation reaches the
            // result through Vector2.Transform of the position below.
            Matrix2D.Decompose(transformMatrix, out matrixScale, out matrixRotation, out matrixTranslation);

            // Example: if Decompose yields scale 2 and rotation 0.5, a call with scale 1.5 and
            // rotation 0.1 draws at scale 3 and rotation 0.6.
            spriteBatch.Draw(texture, Vector2.Transform(position, transformMatrix), sourceRectangle, color, matrixRotation + rotation, origin, matrixScale * scale, effects, layerDepth);
        }

        public static void Draw(this SpriteBatch spriteBatch, Matrix transformMatrix, Sprite sprite, Vector2 position, Color color)
        {
            // Same defaults as the texture overload above.
            SpriteBatchExtensions.Draw(spriteBatch, transformMatrix, sprite, position, null, color, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
        }

        public static void Draw(this SpriteBatch spriteBatch, Matrix transformMatrix, Sprite sprite, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            float matrixScale, matrixRotation;
            Vector2 matrixTranslation;
            Matrix2D.Decompose(transformMatrix, out matrixScale, out matrixRotation, out matrixTranslation);

            // Sprites go through the Graphics Extensions helper rather than SpriteBatch.Draw, with
            // the same transformed position, rotation and scale.
            DalviLia.Framework.Graphics.Extensions.Draw(spriteBatch, sprite, Vector2.Transform(position, transformMatrix), sourceRectangle, color, matrixRotation + rotation, origin, matrixScale * scale, effects, layerDepth);
        }

        public static void DrawString(this SpriteBatch spriteBatch, Matrix transformMatrix, SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            float matrixScale, matrixRotation;
            Vector2 matrixTranslation;
            Matrix2D.Decompose(transformMatrix, out matrixScale, out matrixRotation, out matrixTranslation);

            // The origin is passed unchanged, so it stays in the text's own unscaled coordinates.
            spriteBatch.DrawString(spriteFont, text, Vector2.Transform(position, transformMatrix), color, matrixRotation + rotation, origin, matrixScale * scale, effects, layerDepth);
        }

        public static void DrawString(this SpriteBatch spriteBatch, Matrix transformMatrix, SpriteFont spriteFont, StringBuilder text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            float matrixScale, matrixRotation;
            Vector2 matrixTranslation;
            Matrix2D.Decompose(transformMatrix, out matrixScale, out matrixRotation, out matrixTranslation);

            spriteBatch.DrawString(spriteFont, text, Vector2.Transform(position, transformMatrix), color, matrixRotation + rotation, origin, matrixScale * scale, effects, layerDepth);
        }

        public static void DrawString(this SpriteBatch spriteBatch, Matrix transformMatrix, SpriteFont spriteFont, DalviLia.Framework.Text.String text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            float matrixScale, matrixRotation;
            Vector2 matrixTranslation;
            Matrix2D.Decompose(transformMatrix, out matrixScale, out matrixRotation, out matrixTranslation);

            // The framework String type is drawn by the Graphics SpriteBatchExtensions helper,
            // named in full because the short name would resolve to this class.
            DalviLia.Framework.Graphics.SpriteBatchExtensions.DrawString(spriteBatch, spriteFont, text, Vector2.Transform(position, transformMatrix), color, matrixRotation + rotation, origin, matrixScale * scale, effects, layerDepth);
        }

        public static void Draw(this SpriteBatch spriteBatch, Matrix transformMatrix, AnimationInstance animation, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            float matrixScale, matrixRotation;
            Vector2 matrixTranslation;
            Matrix2D.Decompose(transformMatrix, out matrixScale, out matrixRotation, out matrixTranslation);

            // Animations also go through the Graphics Extensions helper, with the same transformed
            // position, summed rotation and multiplied scale.
            DalviLia.Framework.Graphics.Extensions.Draw(spriteBatch, animation, Vector2.Transform(position, transformMatrix), sourceRectangle, color, matrixRotation + rotation, origin, matrixScale * scale, effects, layerDepth);
        }

        #endregion
    }
}
