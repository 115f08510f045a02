/*
 * Reloads a sprite from a PNG stream and checks that it swaps in a new texture with the streamed
 * image but keeps its source rectangle. The PNG is made by rendering an 8x8 red texture on the
 * headless game's graphics device.
 */
using System.IO;
using System.Linq;
using DalviLia.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Framework.Tests
{
    public class SpriteTests
    {
        [Fact]
        public void ReloadFromAStreamShowsTheDownloadedImage()
        {
            var device = HeadlessGame.Instance.GraphicsDevice;
            var placeholder = new Texture2D(device, 4, 4);
            // The sprite starts on a 4x4 placeholder, cropped to 2x2.
            var sprite = new Sprite(placeholder, new Rectangle(0, 0, 2, 2));

            var art = new Texture2D(device, 8, 8);
            // 64 = 8 × 8 pixels, all red.
            art.SetData(Enumerable.Repeat(Color.Red, 64).ToArray());
            var download = new MemoryStream();
            // The stream is rewound after saving so Reload reads the PNG from its start.
            art.SaveAsPng(download, 8, 8);
            download.Position = 0;

            sprite.Reload(download);

            Assert.NotSame(placeholder, sprite.Texture);
            Assert.Equal(8, sprite.Texture.Width);
            // The crop is kept.
            Assert.Equal(new Rectangle(0, 0, 2, 2), sprite.SourceRectangle);
            // Reading back all 64 pixels proves the image data, not just the size, came from the
            // stream.
            var pixels = new Color[64];
            sprite.Texture.GetData(pixels);
            Assert.All(pixels, p => Assert.Equal(Color.Red, p));
        }
    }
}
