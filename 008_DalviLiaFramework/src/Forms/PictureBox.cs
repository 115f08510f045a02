using System;
using Microsoft.Xna.Framework;
using DalviLia.Framework.Graphics;

namespace DalviLia.Framework.Forms
{
    /// <summary>
    /// Control showing one sprite; with AutoSize on its size follows the image plus its margin.
    /// </summary>
    public class PictureBox : Control
    {
        public event EventHandler BackgroundImageChanged;

        private Sprite backgroundImage;
        public Sprite BackgroundImage
        {
            get
            {
                return this.backgroundImage;
            }

            set
            {
                if (this.backgroundImage != value)
                {
                    this.backgroundImage = value;
                    if (this.BackgroundImageChanged != null)
                    {
                        this.BackgroundImageChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public PictureBox(ScreenManager screenManager)
            : base(screenManager)
        {
            this.BackgroundImageChanged += this.PictureBox_BackgroundImageChanged;
        }

        private void PictureBox_BackgroundImageChanged(object sender, EventArgs e)
        {
            // Each image change resizes the control at once, so AutoSize keeps up with the new
            // image.
            this.Size = this.Resize();
        }

        protected override Size Resize()
        {
            if (this.AutoSize)
            {
                if (this.BackgroundImage != null)
                {
                    // For example, a 64x32 sprite with a margin of 4 on every side gives 72x40.
                    return new Size(this.BackgroundImage.Width, this.BackgroundImage.Height) + new Size(this.Margin.Horizontal, this.Margin.Vertical);
                }
                else
                {
                    return new Size(this.Margin.Horizontal, this.Margin.Vertical);
                }
            }
            else
            {
                return base.Resize();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            if (this.BackgroundImage != null)
            {
                // Moving the origin back by the left and top margin draws the image inside the
                // margin.
                this.SpriteBatch.Draw(this.GlobalTransform, this.BackgroundImage, this.Position, null, this.Color, this.Rotation, this.Origin - new Vector2(this.Margin.Left, this.Margin.Top), this.Scale, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
            }
        }
    }
}
