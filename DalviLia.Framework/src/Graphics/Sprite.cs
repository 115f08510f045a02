/*
 * Wraps a texture plus an optional region of it, so one atlas texture can back many sprites. The
 * Reload overloads swap the texture and region in place, which lets holders such as SpriteSheet
 * keep the same Sprite object across reloads.
 */
using System; using System.IO;
using Android.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DalviLia.Framework.Graphics
{
    public class Sprite
    {
        public Texture2D Texture { get; private set; }
        public Rectangle? SourceRectangle { get; private set; }
        /// <summary>
        /// Without a region the sprite covers the whole texture, so its size falls back to the
        /// texture's size.
        /// </summary>
        public int Width { get { return SourceRectangle == null ? Texture.Width : SourceRectangle.Value.Width; } }
        public int Height { get { return SourceRectangle == null ? Texture.Height : SourceRectangle.Value.Height; } }

        public Sprite(Texture2D texture)
            : this(texture, null) { }

        public Sprite(Texture2D texture, Rectangle? sourceRectangle)
        {
            Reload(texture, sourceRectangle);
        }

        public void Reload(Texture2D texture, Rectangle? sourceRectangle)
        {
            // Every constructor and texture reload goes through this check, so Texture is set
            // after construction.
            if (texture == null) throw new ArgumentNullException("texture");

            Texture = texture;
            SourceRectangle = sourceRectangle;
        }

        public void Reload(Stream stream)
        {
            // The decoded image becomes this sprite's texture; the source rectangle is kept.
            Reload(Texture2D.FromStream(Texture.GraphicsDevice, stream), SourceRectangle);
        }

        public void Reload(Bitmap bitmap)
        {
            // Keeps the same Texture object and asks it to reload its contents from the bitmap;
            // the source rectangle is left unchanged.
            Texture.Reload(bitmap);
        }
    }
}
