/*
 * A wide tile made of a background bar, an icon centered near its left edge and a vertically
 * centered label to the right. All layout is recomputed on each size change. The icon's X is the
 * menu spacing plus 40 reference pixels, scaled by the content width over 800, and the label
 * starts at twice that X. The label's maximum width runs to the right edge minus the spacing, and
 * opacity changes are passed on to the bar.
 */
using NotifyPropertyChanged =PrinoZa.Entities.ChangeNotifier;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace PrinoZa.MenuLayer.Screens.Common
{
    /// <summary>
    ///     Represents an icon.
    /// </summary>
    public class WideTileIconControl : Control
    {
        Bar fill;
        PictureBox icon;
        Label label;

        /// <summary>
        ///     Gets or sets the tint color of the background.
        /// </summary>
        public Color FillColor { get { return fill.TintColor; } set { fill.TintColor = value; } }

        /// <summary>
        ///     Gets or sets the sprite to display for the icon.
        /// </summary>
        public Sprite IconSprite { get { return icon.BackgroundImage; } set { icon.BackgroundImage = value; } }
  
        public string Text { get { return label.Text; } set { label.Text = value; } }

        /// <summary>
        ///     Constructs a new instance of the <see cref="WideTileIconControl" /> class.
        /// </summary>
        public WideTileIconControl(ScreenManager screenManager)
            : base(screenManager)
        {
            // This sets the control's own tint; the bar's color is set separately through
            // FillColor.
            TintColor = Microsoft.Xna.Framework.Color.Black;

            fill = new Bar(ScreenManager);
            Controls.Add(fill);

            icon = new PictureBox(ScreenManager);
            icon.HorizontalAlignment = HorizontalAlignment.Center;
            icon.VerticalAlignment = VerticalAlignment.Center;
            Controls.Add(icon);

            label = new Label();
            label.VerticalAlignment = VerticalAlignment.Center;
            Controls.Add(label);

            // Layout depends only on size, so nothing is placed until a size is set.
            SizeChanged += TileIconControl_SizeChanged;
            OpacityChanged += TileIconControl_OpacityChanged;
        }

        void TileIconControl_SizeChanged(object sender, System.EventArgs e)
        {
            // Scales reference pixels by the content width, so a width of 800 gives a factor of 1.
            var factor = ScreenManager.ContentResolution.Width / 800f;

            icon.Position = new Microsoft.Xna.Framework.Vector2(Menu.SpacingPixels + 40 * factor, Size.Height / 2);
            fill.Size = Size;

            // Doubling the icon's X leaves a gap after the icon as wide as its left offset. With
            // spacing S at factor 1, the icon is at S + 40 and the label at 2S + 80.
            label.Position = new Microsoft.Xna.Framework.Vector2(2 * icon.Position.X, Size.Height / 2);
            // Continuing that example, the maximum width is the tile width - 3S - 80, truncated to
            // an int.
            label.MaxWidth = (int) (Size.Width - label.Position.X - Menu.SpacingPixels);
        }

        void TileIconControl_OpacityChanged(object sender, System.EventArgs e)
        {
            // Only the bar follows the control's opacity; the icon and label do not.
            fill.Opacity = Opacity;
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            // The label has no font until content loads.
            label.Font = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Small");
        }
    }
}
