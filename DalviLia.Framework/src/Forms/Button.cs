/*
 * A selectable, non-draggable PictureBox that wobbles while pressed and plays Sound on tap.
 * Selection turns shaking on, a drag keeps it on only while the gesture can still be a tap, and
 * deselection turns it off. Update eases shakeRotation toward random targets of alternating sign
 * while shaking and back to zero otherwise, then adds it to BaseRotation. With AutoShakeLimit, the
 * wobble amplitude shrinks as the button's shape grows more elongated.
 */
using System;
using Microsoft.Xna.Framework;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Input.Touch;

namespace DalviLia.Framework.Forms
{
    public class Button : PictureBox
    {
        /// <summary>
        /// A single generator shared by all buttons.
        /// </summary>
        private static Random random = new Random();

        private bool shake;
        /// <summary>
        /// Current offset from BaseRotation, in radians; shakeTarget is the offset it is easing
        /// toward.
        /// </summary>
        private float shakeRotation;
        private float shakeTarget;

        public bool AutoShakeLimit { get; set; }
        public float ShakeLimit { get; set; }
        public float BaseRotation { get; set; }

        public bool ShakeOverride { get; set; }

        public override bool Draggable
        {
            get
            {
                return false;
            }
        }

        public Button(ScreenManager screenManager)
            : base(screenManager)
        {
            this.Selectable = true;
            this.ShakeLimit = 0.15f;
            this.AutoShakeLimit = true;

            this.Selected += this.Button_Selected;
            this.FreeDrag += this.Button_FreeDrag;
            this.Deselected += this.Button_Deselected;
            this.Tap += this.Button_Tap;
            this.SizeChanged += this.Button_SizeChanged;
            // Enabling or disabling snaps the button straight back to BaseRotation.
            this.EnabledChanged += this.ResetRotation;
        }

        private void Button_Selected(object sender, EventArgs e)
        {
            this.shake = true;
        }

        private void Button_FreeDrag(object sender, GestureEventArgs e)
        {
            // A drag too far for a tap stops the shaking while the button stays selected.
            this.shake = this.ScreenManager.InputManager.GestureListener.CanBeTap(e.Id);
        }

        private void Button_Deselected(object sender, EventArgs e)
        {
            this.shake = false;
        }

        private void Button_Tap(object sender, GestureEventArgs e)
        {
            if (this.Sound != null)
            {
                this.Sound.Play();
            }
        }

        private void ResetRotation(object sender, EventArgs args)
        {
            this.shakeRotation = 0.0f;
            this.Rotation = this.BaseRotation;
        }

        private void Button_SizeChanged(object sender, EventArgs args)
        {
            if (this.AutoShakeLimit)
            {
                // A zero side gives no amplitude and avoids a division by zero in the ratio below.
                if (this.Size.Width == 0 || this.Size.Height == 0)
                {
                    this.ShakeLimit = 0.0f;
                    return;
                }

                float base_limit = 0.15f;
                float factored_limit;
                // The short side over the long side scales 0.15, e.g. 200x50 gives 0.25 * 0.15 =
                // 0.0375, while a square keeps 0.15.
                if (this.Size.Height > this.Size.Width)
                {
                    factored_limit = this.Size.Width/(float)this.Size.Height;
                }
                else
                {
                    factored_limit = this.Size.Height/ (float)this.Size.Width;
                }

                this.ShakeLimit = factored_limit*base_limit;
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (this.shake || this.ShakeOverride)
            {
                // Once within 0.01 of the target, a new target is picked with the opposite sign
                // and a random size below ShakeLimit; the first target is positive because
                // shakeTarget starts at 0.
                if (Math.Abs(this.shakeRotation - this.shakeTarget) < 0.01f)
                {
                    this.shakeTarget = ((this.shakeTarget > 0) ? -1 : 1) * (float)(random.NextDouble() * this.ShakeLimit);
                }
                else
                {
                    // Each step closes a share of the gap proportional to frame time: at 60 fps a
                    // frame is about 166667 ticks, so it covers one seventh of the remaining
                    // distance.
                    this.shakeRotation += (this.shakeTarget - this.shakeRotation) / 1166666.7f * gameTime.ElapsedGameTime.Ticks;
                }
            }
            else
            {
                if (Math.Abs(this.shakeRotation) > 0.01f)
                {
                    // Returns to rest faster, a quarter of the offset per 60 fps frame, and snaps
                    // to zero once within 0.01.
                    this.shakeRotation -= this.shakeRotation / 666666.7f * gameTime.ElapsedGameTime.Ticks;
                }
                else
                {
                    if (this.shakeRotation != 0.0f)
                    {
                        this.shakeRotation = 0;
                    }
                }
            }

            // Rotation is rewritten on every Update, so a lasting tilt must be set through
            // BaseRotation.
            this.Rotation = this.BaseRotation + this.shakeRotation;
        }
    }
}
