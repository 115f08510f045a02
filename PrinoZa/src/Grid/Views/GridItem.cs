/*
 * A selectable tile that shows a tile icon above a black text strip, on a translucent background.
 * The strip holds up to two single-line labels. The constructor sizes the tile from the content
 * width. Initialize lays out the background, strip and icon from the final size and caps the label
 * widths, and LoadContent loads the label fonts. A handler, run when the second line's text or the
 * initialisation state changes, either lowers the first line by half a line spacing when it stands
 * alone or stacks both lines.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using System;

using PrinoZa.MenuLayer;
using PrinoZa.MenuLayer.Screens.Common;

using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

namespace PrinoZa.Grid.Views
{
    public class GridItem : UIElement
    {
        #region Fields
        private Bar background;
        private Bar textBackground;
        private Label label1;
        private Label label2;
        #endregion

        #region Properties
        public TileIconControl TileIcon { get; private set; }
        public TapBehavior TapBehavior { get; private set; }

        public string Line1
        {
            get
            {
                return label1.Text;
            }
            set
            {
                label1.Text = value;
            }
        }

        public string Line2
        {
            get
            {
                return label2.Text;
            }
            set
            {
                label2.Text = value;
            }
        }
        #endregion

        #region Methods
        public GridItem()
        {
            Selectable = true;

            float f = ScreenManager.ContentResolution.Width / 800f;

            Size = new Vector2(128 * f, 145 * f);

            background = new Bar(ScreenManager);
            background.TintColor = Color.Black;
            background.Opacity = 0.55f;
            Controls.Add(background);

            TileIcon = new TileIconControl(ScreenManager);
            TileIcon.Opacity = 0.85f;
            Controls.Add(TileIcon);

            textBackground = new Bar(ScreenManager);
            textBackground.TintColor = Color.Black;
            Controls.Add(textBackground);

            label1 = new Label();
            label1.MaxLines = 1;
            textBackground.Controls.Add(label1);

            label2 = new Label();
            label2.MaxLines = 1;
            textBackground.Controls.Add(label2);

            TapBehavior = new TapBehavior(this);
            Controls.Add(TapBehavior);
            
            this.label2.TextChanged += Label2_TextChanged;
            // Rerunning on initialisation lets the layout use the line spacing once a font is
            // available. Changing Line1 alone triggers no relayout.
            this.InitializedChanged += Label2_TextChanged;
        }

        private void Label2_TextChanged(object sender, EventArgs e)
        {
            // The offset is the first label's line spacing, or 0 while it has no font, in which
            // case both lines land at the same spot.
            var offset = label1.Font == null ? 0 : label1.Font.LineSpacing;

            if (string.IsNullOrWhiteSpace(label2.Text))
            {
                // With an empty second line, the first line is moved down half a line spacing, and
                // the second label's position is left as it was.
                label1.Position = new Vector2(Menu.MarginPixels, Menu.MarginPixels + offset / 2f);
            }
            else
            {
                label1.Position = new Vector2(Menu.MarginPixels, Menu.MarginPixels);
                label2.Position = label1.Position + new Vector2(0, offset);
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            float f = ScreenManager.ContentResolution.Width / 800f;

            background.Size = Size;
            // Example: at f = 1 with a margin of m, the strip is 128 - 2m by 36, sitting m above
            // the bottom, and the icon below gets the rest, 128 - 2m by 145 - 2m - 36.
            textBackground.Size = new Vector2(Size.Width - 2 * Menu.MarginPixels, 36 * f);
            textBackground.Position = new Vector2(Menu.MarginPixels, Size.Height - textBackground.Size.Height - Menu.MarginPixels);
            
            TileIcon.Position = new Vector2(Menu.MarginPixels, Menu.MarginPixels);
            TileIcon.Size = new Vector2(Size.Width - 2 * Menu.MarginPixels, Size.Height - 2 * Menu.MarginPixels - textBackground.Size.Height);

            // The labels are limited to the strip's width minus a margin on each side.
            label1.MaxWidth = (int)(textBackground.Size.Width - 2 * Menu.MarginPixels);
            label2.MaxWidth = label1.MaxWidth;
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            label1.Font = Game.Content.Load<SpriteFont>("Fonts/Small");
            label2.Font = Game.Content.Load<SpriteFont>("Fonts/Small");
        }
        #endregion
    }
}
