/*
 * A Control that draws a Sprite as its image, with an optional quarter-turn Vertical orientation
 * and mirroring. With AutoSize, the size follows the image plus margins, with width and height
 * swapped when vertical, and it is recalculated when the image or orientation changes. Draw
 * converts Origin into the unturned image's frame and adds the quarter turn. BackgroundColor is
 * another name for TintColor.
 */
using System;
using Microsoft.Xna.Framework;
using DalviLia.Framework.Graphics;

namespace DalviLia.Framework.Forms
{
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
                // The comparison is by reference, so assigning the same sprite again does not
                // resize.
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

        private Orientation orientation;
        public Orientation Orientation
        {
            get { return this.orientation; }
            // The setter resizes on every assignment, even of the same value, and raises no event.
            set
            {
                this.orientation = value;
                this.Size = this.Resize();
            }
        }

        /// <summary>
        /// Mirrors the image in its own frame, before a vertical orientation turns it.
        /// </summary>
        public class FlipSettings
        {
            public bool FlipHorizontal;
            public bool FlipVertical;
        }

        /// <summary>
        /// A single instance whose flags are changed in place and read at each Draw; changing them
        /// does not resize.
        /// </summary>
        public FlipSettings Flip { get; } = new FlipSettings();

        public Color BackgroundColor
        {
            get { return this.TintColor; }
            set { this.TintColor = value; }
        }

        /// <summary>
        /// Uses the ScreenManager held statically by UIElement.
        /// </summary>
        public PictureBox()
            : this(UIElement.screenManager) { }

        public PictureBox(ScreenManager screenManager)
            : base(screenManager)
        {
            this.BackgroundImageChanged += this.PictureBox_BackgroundImageChanged;
        }

        private void PictureBox_BackgroundImageChanged(object sender, EventArgs e)
        {
            this.Size = this.Resize();
        }

        protected override Size Resize()
        {
            if (this.AutoSize)
            {
                if (this.BackgroundImage != null)
                {
                    // For example, a 100x40 image drawn vertical with margins of 10 horizontal and
                    // 6 vertical gives 40+10 by 100+6, that is 50x106.
                    return (this.Orientation == Orientation.Vertical ? new Size(this.BackgroundImage.Height, this.BackgroundImage.Width) : new Size(this.BackgroundImage.Width, this.BackgroundImage.Height)) + new Size(this.Margin.Horizontal, this.Margin.Vertical);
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
                // Origin is measured from the control's top-left including the margins;
                // subtracting Left and Top makes it relative to the image's corner.
                Vector2 origin = this.Origin - new Vector2(this.Margin.Left, this.Margin.Top);
                float rotation = this.Rotation;
                var effects = (this.Flip.FlipHorizontal ? Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally : 0) | (this.Flip.FlipVertical ? Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipVertically : 0);
                if (this.Orientation == Orientation.Vertical)
                {
                    // The image turns about its centre, so the origin is taken back into the
                    // unturned image's frame: (x, y) there lies at (-y, x) from the centre.
                    Vector2 half = new Vector2(this.BackgroundImage.Width, this.BackgroundImage.Height) / 2f;
                    // For example, a 100x40 image has half = (50, 20), and an origin of (0, 0)
                    // gives d = (-20, -50) and origin (0, 40); the unturned image's bottom-left
                    // turns to the top-left.
                    Vector2 d = origin - new Vector2(half.Y, half.X);
                    origin = half + new Vector2(d.Y, -d.X);
                    rotation += MathHelper.PiOver2;
                }
                // The flip effects are applied in the image's own frame, before the rotation turns
                // it.
                this.SpriteBatch.Draw(this.GlobalTransform, this.BackgroundImage, this.Position, null, this.Color, rotation, origin, this.Scale, effects, 0);
            }
        }
    }
}
