/*
 * Shows queued notifications one at a time as a banner across the top of the screen. Add defers to
 * the dispatcher, and AddToast appends to six parallel queues whose heads describe the current
 * toast. Play renders the head's icon, text and color into a render target that becomes the
 * background image. Update runs a fade-in, a hold of five untouched seconds and a fade-out, while
 * a horizontal drift lets the banner be flung off to the right. Reset dequeues the head and plays
 * the next toast.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Input.Touch;
using DalviLia.Framework.Threading;

namespace DalviLia.Framework.Forms
{
    public class Toast : PictureBox
    {
        private enum State
        {
            Appearing,
            In,
            Disappearing,
            Out,
        }

        #region Constructors

        internal Toast(ScreenManager screenManager)
            : base(screenManager)
        {
            Toast.DefaultColor = new Color(0x1B, 0xA1, 0xE2, 0xFF);
            this.Selectable = true;
            this.icon = new PictureBox(this.ScreenManager);
            this.icon.HorizontalAlignment = HorizontalAlignment.Center;
            this.icon.VerticalAlignment = VerticalAlignment.Center;
            this.textBox = new TextBox(this.ScreenManager);
            this.textBox.HorizontalAlignment = HorizontalAlignment.Left;
            this.textBox.VerticalAlignment = VerticalAlignment.Center;
            this.Controls.Add(this.icon);
            this.Controls.Add(this.textBox);

            this.Opacity = 0;
            this.Position = Vector2.Zero;
            this.state = State.Out;
            this.time = TimeSpan.Zero;

            this.Selected += this.Toast_Selected;
            this.FreeDrag += this.Toast_FreeDrag;
            this.Tap += this.Toast_Tap;
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            // The render target matches the banner: full resolution width by an eighth of the
            // height.
            this.renderTarget = new RenderTarget2D(this.GraphicsDevice, this.Width, this.Height, false, SurfaceFormat.Color, DepthFormat.None);
        }

        public override void Initialize()
        {
            base.Initialize();
            // The icon sits centered in a square as tall as the banner at its left end, and the
            // text starts right after that square.
            this.icon.Position = new Vector2(this.Height / 2f);
            this.textBox.Position = new Vector2(this.Height, this.Height / 2f);
        }

        #endregion

        #region Fields

        private const int Duration = 5;
        private const float FadeStep = 0.05f;
        private const float Acceleration = 0.2f;
        private PictureBox icon;
        private RenderTarget2D renderTarget;
        private Queue<EventHandler> callbacks = new Queue<EventHandler>();
        private Queue<Color> colors = new Queue<Color>();
        private Queue<SpriteFont> fonts = new Queue<SpriteFont>();
        private State state;
        private Queue<SoundEffectInstance> sounds = new Queue<SoundEffectInstance>();
        private Queue<Sprite> sprites = new Queue<Sprite>();
        private TextBox textBox;
        private Queue<String> texts = new Queue<string>();
        private TimeSpan time;

        #endregion

        #region Properties

        public static Color DefaultColor { get; private set; }

        public int Width
        {
            get { return this.ScreenManager.Resolution.Width; }
        }

        public int Height
        {
            get { return this.ScreenManager.Resolution.Height / 8; }
        }

        public int Center
        {
            get { return this.ScreenManager.Resolution.Width / 5; }
        }

        #endregion

        #region Methods

        public override bool InBounds(Vector2 v)
        {
            // Touches count only while the toast is fully In, not while it fades.
            return this.state == State.In && base.InBounds(v);
        }

        private void Toast_Selected(object sender, EventArgs e)
        {
            this.time = TimeSpan.Zero;
        }

        private void Toast_FreeDrag(object sender, GestureEventArgs e)
        {
            // Only X moves, clamped to 0 through Width, and the drag delta is divided by the
            // number of current selections.
            this.Position = new Vector2(MathHelper.Clamp((this.Position + e.Gesture.Delta / this.Selections.Count).X, 0, this.Width), 0);
        }

        private void Toast_Tap(object sender, GestureEventArgs e)
        {
            var callback = this.callbacks.Peek();
            if(callback != null)
                callback(this, EventArgs.Empty);
            this.state = State.Disappearing;
        }

        public void Add(Sprite sprite, SpriteFont font, string text, Color color, SoundEffectInstance soundEffectInstance, EventHandler callback)
        {
            this.Dispatcher.BeginInvoke(DispatcherType.Update, () => AddToast(sprite, font, text, color, soundEffectInstance, callback));
        }

        private void AddToast(Sprite sprite, SpriteFont font, string text, Color color, SoundEffectInstance soundEffectInstance, EventHandler callback)
        {
            // A toast is skipped when its sprite and its text are each already queued, not
            // necessarily in the same entry.
            if (this.sprites.Contains(sprite) && this.texts.Contains(text))
                return;

            this.sprites.Enqueue(sprite);
            this.fonts.Enqueue(font);
            this.texts.Enqueue(text);
            this.colors.Enqueue(color);
            this.sounds.Enqueue(soundEffectInstance);
            this.callbacks.Enqueue(callback);
            // Only the first queued toast starts here; later ones wait for Reset.
            if (this.sprites.Count == 1)
                this.Play();
        }

        private void Play()
        {
            this.icon.BackgroundImage = this.sprites.Peek();
            this.textBox.Font = this.fonts.Peek();
            this.textBox.Text = this.texts.Peek();
            this.Render();
            if (this.sounds.Peek() != null)
                this.sounds.Peek().Play();
            this.state = State.Appearing;
        }

        private void Reset()
        {
            this.Opacity = 0;
            this.Position = Vector2.Zero;
            this.state = State.Out;
            this.time = TimeSpan.Zero;
            this.BackgroundImage = null;
            // All six queues are dequeued together to keep their heads aligned.
            this.sprites.Dequeue();
            this.fonts.Dequeue();
            this.texts.Dequeue();
            this.colors.Dequeue();
            this.sounds.Dequeue();
            this.callbacks.Dequeue();
            if (this.sprites.Count > 0)
                this.Play();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            switch (this.state)
            {
                case State.Appearing:
                    // At 0.05 per Update the fade-in takes about 20 updates, and the clamp yields
                    // the exact 1 the test needs.
                    this.Opacity = MathHelper.Clamp(this.Opacity + FadeStep, 0, 1);
                    if (this.Opacity == 1)
                        this.state = State.In;

                    break;

                case State.In:
                    // The clock runs only while the toast is untouched, and Toast_Selected sets it
                    // back to zero.
                    if (this.Selections.Count == 0)
                        this.time += gameTime.ElapsedGameTime;
                    // Opacity is 1 at or left of Center and falls linearly to 0 at Width; with
                    // Width 800 and Center 160, X 480 gives 0.5.
                    this.Opacity = MathHelper.Clamp(1 - (this.Position.X - this.Center) / (this.Width - this.Center), 0, 1);
                    if (this.time > TimeSpan.FromSeconds(Toast.Duration))
                        this.state = State.Disappearing;

                    break;

                case State.Disappearing:
                    this.Opacity = MathHelper.Clamp(this.Opacity - FadeStep, 0, 1);
                    if (this.Opacity == 0)
                        this.Reset();
                    break;
            }

            if (this.Selections.Count == 0)
            {
                // X exactly at Center is nudged one pixel, because the drift below would leave it
                // there.
                if (this.Position.X == this.Center)
                    this.Position += Vector2.UnitX;
                // Each Update X moves away from Center by 20% of its distance: left of Center it
                // is pulled to 0, and right of it it speeds toward Width, e.g. 200, 208, 217.6
                // with Center 160.
                this.Position = new Vector2(MathHelper.Clamp(this.Position.X + (this.Position.X - this.Center) * Toast.Acceleration, 0, this.Width), 0);
                // Reaching Width dismisses the toast, whatever its state.
                if (this.Position.X == this.Width)
                    this.Reset();
            }
        }

        private void Render()
        {
            // The children are visible only while they are drawn into the target, and are hidden
            // afterwards so only the snapshot shows.
            for (int e = 0; e < this.Controls.Count; e++)
                this.Controls[e].Visible = true;
            this.BackgroundImage = null;

            this.GraphicsDevice.SetRenderTarget(this.renderTarget);
            // The head's color fills the target and becomes the banner background.
            this.GraphicsDevice.Clear(this.colors.Peek());

            this.SpriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, null);
            this.Render(Matrix.Identity);
            this.SpriteBatch.End();

            this.GraphicsDevice.SetRenderTarget(null);

            this.BackgroundImage = new Sprite(this.renderTarget);

            for (int e = 0; e < this.Controls.Count; e++)
                this.Controls[e].Visible = false;
        }

        #endregion
    }
}
