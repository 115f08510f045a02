using NotifyPropertyChanged =PrinoZa.Entities.ChangeNotifier;
using PrinoZa.MenuLayer.Controllers.Corners;
using System;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PrinoZa.MenuLayer.Screens.Common
{
    /// <summary>
    ///     Represents an icon.
    /// </summary>
    public class TileIconControl : Control
    {
        /// <summary>
        ///     Occurs when the horizontal alignment for the icon changes.
        /// </summary>
        public event EventHandler IconHorizontalAlignmentChanged;

        /// <summary>
        ///     Occurs when the vertical alignment for the icon changes.
        /// </summary>
        public event EventHandler IconVerticalAlignmentChanged;

        /// <summary>
        ///     Occurs when the margin in pixels changes.
        /// </summary>
        public event EventHandler MarginPixelsChanged;

        Bar fill;
        PictureBox icon, image;

        HorizontalAlignment iconHorizontalAlignment;

        /// <summary>
        ///     Gets or sets the horizontal alignment to use for the icon.
        /// </summary>
        public HorizontalAlignment IconHorizontalAlignment
        {
            get { return iconHorizontalAlignment; }
            set
            {
                if (iconHorizontalAlignment != value)
                {
                    iconHorizontalAlignment = value;

                    if (IconHorizontalAlignmentChanged != null)
                    {
                        IconHorizontalAlignmentChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        VerticalAlignment iconVerticalAlignment;
        
        /// <summary>
        ///     Gets or sets the vertical alignment to use for the icon.
        /// </summary>
        public VerticalAlignment IconVerticalAlignment
        {
            get { return iconVerticalAlignment; }
            set
            {
                if (iconVerticalAlignment != value)
                {
                    iconVerticalAlignment = value;

                    if (IconVerticalAlignmentChanged != null)
                    {
                        IconVerticalAlignmentChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        float marginPixels;

        /// <summary>
        ///     Gets or sets the margin in pixels.
        /// </summary>
        public float MarginPixels
        {
            get { return marginPixels; }
            set
            {
                if (marginPixels != value)
                {
                    marginPixels = value;

                    if (MarginPixelsChanged != null)
                    {
                        MarginPixelsChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        ///     Gets or sets the tint color of the background.
        /// </summary>
        public Color FillColor { get { return fill.TintColor; } set { fill.TintColor = value; } }

        /// <summary>
        ///     Gets or sets the sprite to display for the icon.
        /// </summary>
        public Sprite IconSprite { get { return icon.BackgroundImage; } set { icon.BackgroundImage = value; } }

        /// <summary>
        ///     Gets or sets the scale to use for the icon.
        /// </summary>
        public float IconScale { get { return icon.Scale; } set { icon.Scale = value; } }

        /// <summary>
        ///     Gets or sets the tint color of the icon.
        /// </summary>
        public Color IconColor { get { return icon.TintColor; } set { icon.TintColor = value; } }

        /// <summary>
        ///     Gets or sets the rotation of the icon.
        /// </summary>
        public float IconRotation { get { return icon.Rotation; } set { icon.Rotation = value; } }

        /// <summary>
        ///     Gets or sets the image to display inside the tile.
        /// </summary>
        public Sprite ImageSprite { get { return image.BackgroundImage; } set { image.BackgroundImage = value; } }

        /// <summary>
        ///     Gets or sets a value that indicates whether the icon should be displayed over the image.
        /// </summary>
        public bool ImageAsBackground { get; set; }

        /// <summary>
        ///     Constructs a new instance of the <see cref="TileIconControl" /> class.
        /// </summary>
        public TileIconControl(ScreenManager screenManager)
            : base(screenManager)
        {
            // These defaults are set before the child controls exist, and no handlers are attached
            // yet, so no change events reach the icon at this point.
            TintColor = Microsoft.Xna.Framework.Color.Black;
            IconHorizontalAlignment = HorizontalAlignment.Center;
            IconVerticalAlignment = VerticalAlignment.Center;
            MarginPixels = Menu.SpacingPixels;

            fill = new Bar(ScreenManager);
            Controls.Add(fill);

            // The image starts hidden and only appears once an image sprite is assigned.
            image = new PictureBox(ScreenManager);
            image.Opacity = 0.85f;
            image.Visible = false;
            Controls.Add(image);
            
            // Added after the image so the icon draws on top when both are visible.
            icon = new PictureBox(ScreenManager);
            Controls.Add(icon);

            // Both handlers also run on image changes, so visibility and scale stay consistent
            // whichever is set first.
            image.BackgroundImageChanged += Image_BackgroundImageChanged;
            image.BackgroundImageChanged += UpdateImageScale;

            SizeChanged += TileIconControl_SizeChanged;
            SizeChanged += UpdateImageScale;
            OpacityChanged += TileIconControl_OpacityChanged;
            // The icon position is recomputed after every size, alignment or margin change,
            // because each axis depends on all three.
            SizeChanged += TileIconControl_HorizontalAlignmentChanged;
            IconHorizontalAlignmentChanged += TileIconControl_HorizontalAlignmentChanged;
            MarginPixelsChanged += TileIconControl_HorizontalAlignmentChanged;
            SizeChanged += TileIconControl_VerticalAlignmentChanged;
            IconVerticalAlignmentChanged += TileIconControl_VerticalAlignmentChanged;
            MarginPixelsChanged += TileIconControl_VerticalAlignmentChanged;
        }

        void TileIconControl_SizeChanged(object sender, EventArgs e)
        {
            fill.Size = Size;
        }

        /// <summary>
        /// With no image, the plain fill and icon show; with an image, the fill is hidden and the
        /// icon only stays visible when ImageAsBackground is set.
        /// </summary>
        void Image_BackgroundImageChanged(object sender, EventArgs e)
        {
            if (image.BackgroundImage == null)
            {
                fill.Visible = true;
                icon.Visible = true;
                image.Visible = false;
            }
            else
            {
                fill.Visible = false;
                // ImageAsBackground is read only here, so changing it has no effect until the
                // image sprite is assigned again.
                icon.Visible = ImageAsBackground;
                image.Visible = true;
            }
        }

        /// <summary>
        /// The image is scaled to the tile's width only, so a 256 pixel wide sprite in a 128 pixel
        /// wide tile gets scale 0.5 and its height follows that same factor.
        /// </summary>
        void UpdateImageScale(object sender, EventArgs e)
        {
            if (image.BackgroundImage != null)
            {
                image.Scale = (float)Size.Width / (float)image.BackgroundImage.Width;
            }
        }

        /// <summary>
        /// Only the fill follows the control's opacity; the icon and image keep their own opacity.
        /// </summary>
        void TileIconControl_OpacityChanged(object sender, EventArgs e)
        {
            fill.Opacity = Opacity;
        }

        /// <summary>
        /// Only the X coordinate is set here, keeping the Y from the vertical handler, so the two
        /// handlers can run in either order.
        /// </summary>
        void TileIconControl_HorizontalAlignmentChanged(object sender, EventArgs e)
        {
            icon.HorizontalAlignment = IconHorizontalAlignment;

            switch (IconHorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    icon.Position = new Microsoft.Xna.Framework.Vector2(MarginPixels, icon.Position.Y);
                    break;

                case HorizontalAlignment.Center:
                    icon.Position = new Microsoft.Xna.Framework.Vector2(Size.Width / 2, icon.Position.Y);
                    break;

                case HorizontalAlignment.Right:
                    icon.Position = new Microsoft.Xna.Framework.Vector2(Size.Width - MarginPixels, icon.Position.Y);
                    break;

                // Any alignment other than left, center or right is rejected.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Only the Y coordinate is set here, keeping the X from the horizontal handler.
        /// </summary>
        void TileIconControl_VerticalAlignmentChanged(object sender, EventArgs e)
        {
            icon.VerticalAlignment = IconVerticalAlignment;

            switch (IconVerticalAlignment)
            {
                case VerticalAlignment.Top:
                    icon.Position = new Microsoft.Xna.Framework.Vector2(icon.Position.X, MarginPixels);
                    break;

                case VerticalAlignment.Center:
                    icon.Position = new Microsoft.Xna.Framework.Vector2(icon.Position.X, Size.Height / 2);
                    break;

                case VerticalAlignment.Bottom:
                    icon.Position = new Microsoft.Xna.Framework.Vector2(icon.Position.X, Size.Height - MarginPixels);
                    break;

                // Any alignment other than top, center or bottom is rejected.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
