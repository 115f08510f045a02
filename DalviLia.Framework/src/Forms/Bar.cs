/*
 * Draws a solid tinted rectangle by stretching one shared white pixel texture. With FullScreen set
 * it covers the whole back buffer; otherwise it fills the element's Size times Scale at its
 * Position. AutoSize is switched off so the assigned size is kept.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using DalviLia.Framework.Input.Touch;
using DalviLia.Framework.Threading;

namespace DalviLia.Framework.Forms
{
    public class Bar : Control
    {
        public static Texture2D Texture { get; private set; }

        public bool FullScreen { get; set; }

        public Bar(ScreenManager screenManager) : base(screenManager)
        {
            AutoSize = false;
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            // Only the first bar to load creates the texture. Later bars reuse it and register no
            // further reset handler.
            if (Texture == null)
            {
                Texture = new Texture2D(GraphicsDevice, 1, 1);
                Texture.SetData(new[] { Color.White });
                // After a device reset the pixel data is written again, queued through the
                // dispatcher onto the Draw pass.
                GraphicsDevice.DeviceReset += (sender, e) => Dispatcher.BeginInvoke(DispatcherType.Draw, () => Texture.SetData(new[] { Color.White }));
            }
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            if (FullScreen) SpriteBatch.Draw(Texture, new Rectangle(0, 0, GraphicsDevice.PresentationParameters.BackBufferWidth, GraphicsDevice.PresentationParameters.BackBufferHeight), Color);
            else SpriteBatch.Draw(GlobalTransform, Texture, Position, new Rectangle(0, 0, (int)(Size.Width * Scale), (int)(Size.Height * Scale)), Color, 0f, Origin, 1f, SpriteEffects.None, 0f);
        }
    }
}
