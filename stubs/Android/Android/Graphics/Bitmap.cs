// Stand-in for Android's android.graphics.Bitmap: a width x height block of ARGB pixels.
using System;

namespace Android.Graphics
{
    public partial class Bitmap
    {
        private readonly int[] pixels;

        private Bitmap(int[] pixels, int width, int height)
        {
            this.pixels = pixels;
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }

        public void GetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
            // Android throws past the right edge; here rows wrap into the next.
            for (int row = 0; row < height; row++)
                Array.Copy(this.pixels, (y + row) * Width + x, pixels, offset + row * stride, width);
        }
    }
}
