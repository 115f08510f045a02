/*
 * Builds a small selectable tile for a grid, made of a translucent black background bar, a tile
 * icon inset by the menu margin, and a centred text label inside the icon. Tap handling comes from
 * a TapBehavior child. Sizes are fixed in Initialize relative to an 800-pixel-wide content
 * resolution, and the font is loaded later in LoadContent.
 */
namespace PrinoZa.Grid.Views
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using DalviLia.Framework.Forms;
    using global::PrinoZa.Entities;
    using global::PrinoZa.MenuLayer;
    using global::PrinoZa.MenuLayer.Screens.Common;

    public class SmallItem : UIElement
    {
        Bar background;
        Label label;

        public TileIconControl TileIcon { get; private set; }
        public TapBehavior TapBehavior { get; private set; }

        public string Line1
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        public SmallItem()
        {
            Selectable = true;

            background = new Bar(ScreenManager);
            background.TintColor = Color.Black;
            background.Opacity = 0.55f;
            Controls.Add(background);

            TileIcon = new TileIconControl(ScreenManager);
            TileIcon.Opacity = 0.85f;
            Controls.Add(TileIcon);

            label = new Label
                {
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                };
            // The label is a child of the tile icon, and Initialize positions it at half the
            // icon's size.
            TileIcon.Controls.Add(label);

            TapBehavior = new TapBehavior(this);
            Controls.Add(TapBehavior);
        }

        public override void Initialize()
        {
            base.Initialize();

            // Dimensions scale with content width, so at 1280 pixels the factor is 1.6 and the
            // item is 204.8 × 104.
            var factor = ScreenManager.ContentResolution.Width / 800f;
            Size = new Vector2(128f, 65f)*factor;

            background.Size = Size;
            TileIcon.Position = new Vector2(Menu.MarginPixels);
            // The icon is inset by one margin on every side, so it is two margins smaller than the
            // item in each dimension.
            TileIcon.Size = new Vector2(
                Size.Width - 2*Menu.MarginPixels,
                Size.Height - 2*Menu.MarginPixels);

            label.Position = new Vector2(TileIcon.Size.Width/2, TileIcon.Size.Height/2);
            // The label's width is limited to the icon's width, so text never extends past the
            // tile.
            label.MaxWidth = TileIcon.Size.Width;
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            label.Font = Game.Content.Load<SpriteFont>("Fonts/Small");
        }
    }
}
