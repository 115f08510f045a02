/*
 * A PictureBox that also plays an AnimationInstance. Assigning an instance resizes the control and
 * starts playback, Update advances the instance every frame, and Draw draws it over the background
 * image. The animation uses the same position, colour, rotation, origin and scale as the control.
 */
using System;
using Microsoft.Xna.Framework;
using DalviLia.Framework.Graphics;

namespace DalviLia.Framework.Forms
{
    public class AnimationBox : PictureBox
    {
        public event EventHandler<EventArgs> AnimationInstanceChanged;

        private AnimationInstance animationInstance;
        public AnimationInstance AnimationInstance
        {
            get
            {
                return this.animationInstance;
            }

            set
            {
                // The comparison is by reference, so reassigning the same instance neither resizes
                // nor restarts it.
                if (this.AnimationInstance != value)
                {
                    this.animationInstance = value;
                    if (this.AnimationInstanceChanged != null)
                    {
                        this.AnimationInstanceChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public AnimationBox(ScreenManager screenManager)
            : base(screenManager)
        {
            this.AnimationInstanceChanged += this.AnimationBox_AnimationInstanceChanged;
        }

        /// <summary>
        /// With AutoSize, the size is the animation's width and height alone, with no margins or
        /// orientation, and it replaces the background-image sizing of PictureBox; with no
        /// animation the size is Size.Empty.
        /// </summary>
        protected override Size Resize()
        {
            if (this.AutoSize)
            {
                if (this.AnimationInstance != null)
                {
                    return new Size(this.AnimationInstance.Animation.Width, this.AnimationInstance.Animation.Height);
                }
                else
                {
                    return Size.Empty;
                }
            }
            else
            {
                return base.Resize();
            }
        }

        private void AnimationBox_AnimationInstanceChanged(object sender, EventArgs e)
        {
            // The control is resized before playback starts; a null instance shrinks an auto-sized
            // box to empty.
            this.Size = this.Resize();

            if (this.AnimationInstance != null)
            {
                this.AnimationInstance.Play();
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (this.AnimationInstance != null)
            {
                this.AnimationInstance.Update(gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // The base draws the background image first, so the animation appears on top of it.
            base.Draw(gameTime);

            if (this.AnimationInstance != null)
            {
                this.SpriteBatch.Draw(this.GlobalTransform, this.AnimationInstance, this.Position, null, this.Color, this.Rotation, this.Origin, this.Scale, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
            }
        }
    }
}
