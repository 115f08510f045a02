/*
 * Adds SpriteBatch.DrawString overloads that accept the framework's mutable String. Each one
 * passes that String's internal StringBuilder straight to the matching XNA overload, so drawing
 * never builds a System.String through ToString. Every other argument is forwarded unchanged.
 */
namespace DalviLia.Framework.Graphics {
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using DalviLia.Framework.Text;

    public static class SpriteBatchExtensions {
        public static void DrawString(this SpriteBatch spriteBatch, SpriteFont spriteFont, String text, Vector2 position, Color color) {
            spriteBatch.DrawString(spriteFont, text.stringBuilder, position, color);
        }


        public static void DrawString(this SpriteBatch spriteBatch, SpriteFont spriteFont, String text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth) {
            spriteBatch.DrawString(spriteFont, text.stringBuilder, position, color, rotation, origin, scale, effects, layerDepth);
        }


        /// <summary>
        /// Same as the overload above, except that scale is a Vector2 giving separate horizontal
        /// and vertical factors.
        /// </summary>
        public static void DrawString(this SpriteBatch spriteBatch, SpriteFont spriteFont, String text, Vector2 position, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth) {
            spriteBatch.DrawString(spriteFont, text.stringBuilder, position, color, rotation, origin, scale, effects, layerDepth);
        }
    }
}
