/*
 * Shows a sequence of logos, each for LogoTime milliseconds and fading in and out, while running
 * the queued loading callbacks in batches shared among the logos. Update advances a timer, picks
 * the current logo and its opacity, and runs that logo's share of callbacks while it is fully
 * opaque. The time the callbacks take is added to the timer. When the timer reaches the total of
 * all logo slots, the screen navigates back and raises Loaded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using Microsoft.Xna.Framework;

using DalviLia.Framework.Graphics;

namespace DalviLia.Framework.Forms
{
    public class LoadingScreen : Screen
    {
        #region Public Event

        public event EventHandler Loaded;

        #endregion

        #region Public Properties

        public int LogoTime { get; set; }

        public float LogoThreshold { get; set; }

        public List<Sprite> Logos { get; private set; }

        public List<Action> Callbacks { get; private set; }

        public bool Fade { get; set; }

        public bool HasLoaded { get; private set; }

        #endregion

        #region Fields

        private int callbackIndex;

        private PictureBox logoPictureBox;

        private Stopwatch stopWatch = new Stopwatch();

        private TimeSpan timer = TimeSpan.Zero;

        #endregion
        
        #region Constructors

        public LoadingScreen(Layer layer)
            : base(layer)
        {
            Fade = true;
            LogoTime = 1500;
            LogoThreshold = 0.1f;
            Logos = new List<Sprite>();
            Callbacks = new List<Action>();
            NormalAnimation = new ScreenAnimation(this, false);
            BackstackAnimation = new ScreenAnimation(this, true);

            logoPictureBox = new PictureBox(ScreenManager);
            logoPictureBox.HorizontalAlignment = HorizontalAlignment.Center;
            logoPictureBox.VerticalAlignment = VerticalAlignment.Center;

            Controls.Add(logoPictureBox);
        }

        #endregion

        #region Public Methods

        public override void Initialize()
        {
            base.Initialize();

            logoPictureBox.Position = (Vector2)ScreenManager.Resolution / 2;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            timer += gameTime.ElapsedGameTime;

            // Index of the current logo, held at the last one; with no logos it is -1 and no image
            // is shown. Example: at 3200 ms with LogoTime 1500 and three logos, t is 2.
            int t = Math.Min((int)timer.TotalMilliseconds / LogoTime, Logos.Count - 1);
            // Fraction of the current logo slot that has elapsed; at 3200 ms this is (3200 - 3000)
            // / 1500, about 0.13.
            var interpolation = ((float)timer.TotalMilliseconds - t * LogoTime) / LogoTime;

            logoPictureBox.BackgroundImage = t >= 0 ? Logos[t] : null;
            // Opacity ramps up over the first LogoThreshold fraction of a slot and down over the
            // last; with 1500 ms and 0.1 the logo is fully opaque from 150 ms to 1350 ms.
            if (Fade) logoPictureBox.Opacity = interpolation < 0.5f ? MathHelper.Clamp(interpolation / LogoThreshold, 0f, 1f) : MathHelper.Clamp((1f - interpolation) / LogoThreshold, 0f, 1f);

            if (timer.Milliseconds > 500)
            {
                while (logoPictureBox.Opacity == 1f && callbackIndex < Callbacks.Count && t >= 0 && callbackIndex < (Callbacks.Count * (t + 1) + Logos.Count - 1) / Logos.Count)
                {
                    stopWatch.Start();
                    // Callbacks are shared out evenly, rounded up, and run only while the logo is
                    // fully opaque. Example: 6 callbacks and 3 logos run 2 per logo; 4 run 2, 1, 1.
                    while (callbackIndex < (Callbacks.Count * (t + 1) + Logos.Count - 1) / Logos.Count)
                    {
                        Callbacks[callbackIndex++].Invoke();
                    }
                    stopWatch.Stop();
                    // Time spent in callbacks counts toward the display, so slow loading moves the
                    // logos on.
                    timer += stopWatch.Elapsed;
                    // Caps the timer 500 ms before the current logo starts fading out; for t = 0,
                    // 1500 ms and 0.1 the cap is 850 ms.
                    var limit = TimeSpan.FromMilliseconds((t - LogoThreshold + 1) * LogoTime - 500);
                    if (timer > limit) timer = limit;
                    stopWatch.Reset();
                }
            }

            // With no logos the total is zero, so the first Update finishes at once without
            // running any callback.
            var total = TimeSpan.FromMilliseconds(LogoTime * Logos.Count);
            if (timer >= total)
            {
                timer = total;
                Enabled = false;
                NavigatePrevious();
                // Loaded handlers run before HasLoaded turns true.
                if (Loaded != null) Loaded(this, EventArgs.Empty);
                HasLoaded = true;
            }
        }

        #endregion
    }
}
