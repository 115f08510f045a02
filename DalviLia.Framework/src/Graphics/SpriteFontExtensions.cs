/*
 * Measures the framework's String by handing its internal StringBuilder to
 * SpriteFont.MeasureString, without calling ToString.
 */
namespace DalviLia.Framework.Graphics {
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using DalviLia.Framework.Text;

    public static class SpriteFontExtensions {
        public static Vector2 MeasureString(this SpriteFont spriteFont, String text) {
            return spriteFont.MeasureString(text.stringBuilder);
        }
    }
}
