// Stand-in for MonoGame for Android's Bitmap members that DesktopGL lacks:
// Texture2D.Reload(Bitmap), Texture2D.FromStream(GraphicsDevice, Bitmap) and Album.GetAlbumArt(w, h).
using Android.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

public static class AndroidGraphicsExtensions
{
    private static Color[] GetColors(Bitmap bitmap)
    {
        var argb = new int[bitmap.Width * bitmap.Height];
        bitmap.GetPixels(argb, 0, bitmap.Width, 0, 0, bitmap.Width, bitmap.Height);
        var colors = new Color[argb.Length];
        for (int i = 0; i < argb.Length; i++)
        {
            uint c = (uint)argb[i];
            colors[i] = new Color((int)((c >> 16) & 0xff), (int)((c >> 8) & 0xff), (int)(c & 0xff), (int)(c >> 24));
        }
        return colors;
    }

    extension(Texture2D texture)
    {
        /// <summary>Replaces the texture's pixels with the bitmap's (same size).</summary>
        public void Reload(Bitmap bitmap)
        {
            texture.SetData(GetColors(bitmap));
        }

        public static Texture2D FromStream(GraphicsDevice graphicsDevice, Bitmap bitmap)
        {
            var result = new Texture2D(graphicsDevice, bitmap.Width, bitmap.Height);
            result.SetData(GetColors(bitmap));
            return result;
        }
    }

    extension(Album album)
    {
        /// <summary>The device's media store holds no album art here.</summary>
        public Bitmap GetAlbumArt(int width, int height)
        {
            return null;
        }
    }
}
