/*
 * Renders the current screen once more into an off-screen target the size of the display, and
 * returns the image as JPEG data in a memory stream.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using DalviLia.Framework.Forms;

namespace PrinoZa
{
	public static class ScreenshotSaver
	{
		public static MemoryStream GetScreenshot(ScreenManager screenManager)
		{
			Size resolution = screenManager.Resolution;
			RenderTarget2D renderTarget = new RenderTarget2D(screenManager.GraphicsDevice, resolution.Width, resolution.Height);
			screenManager.GraphicsDevice.SetRenderTarget(renderTarget);
			screenManager.GraphicsDevice.Clear(Color.Black);
			screenManager.Render();
			// The back buffer is restored before encoding, so later frames draw to the screen
			// again.
			screenManager.GraphicsDevice.SetRenderTarget(null);

			MemoryStream stream = new MemoryStream();
			// After the write the stream is left positioned at its end, so a caller must seek back
			// before reading.
			renderTarget.SaveAsJpeg(stream, renderTarget.Width, renderTarget.Height);
			renderTarget.Dispose();
			return stream;
		}
	}
}
