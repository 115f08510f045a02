/*
 * Draws a vertical section divider: a translucent black bar that fills the element, with a name
 * rotated a quarter turn and centered on it. Initialize sizes the element relative to an
 * 800-pixel-wide content resolution. The SizeChanged handler then stretches the bar and recenters
 * the text to match. The font is loaded in LoadContent.
 */
using System;
using Microsoft.Xna.Framework;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

namespace PrinoZa.Grid
{
    public class GridSeparator : UIElement
    {
        public const int Width = 60;

        private Bar background;
        private TextBox textBox;

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return textBox.Text;
            }
            set
            {
                textBox.Text = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridSeparator"/> class.
        /// </summary>
        public GridSeparator()
        {
            background = new Bar(ScreenManager);
            // Multiplying an XNA Color by 0.55f scales all four channels, giving black at 55
            // percent opacity.
            background.TintColor = Color.Black * 0.55f;
            Controls.Add(background);
            textBox = new TextBox(ScreenManager);
            textBox.HorizontalAlignment = HorizontalAlignment.Center;
            textBox.VerticalAlignment = VerticalAlignment.Center;
            // A rotation of minus pi over two turns the text a quarter turn, so it runs along the
            // tall side of the bar.
            textBox.Rotation = (float)-Math.PI / 2;
            Controls.Add(textBox);
            SizeChanged += GridSeparator_SizeChanged;
        }

        /// <summary>
        /// The Uielement's size changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void GridSeparator_SizeChanged(object sender, EventArgs e)
        {
            background.Size = Size;
            // This center point works with the Center alignments set above to keep the rotated
            // text in the middle of the bar.
            textBox.Position = new Vector2(Size.Width / 2f, Size.Height / 2f);
        }

        /// <summary>
        /// Initialize this instance.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // For example, a content width of 480 gives a ratio of 0.6 and a size of 36 by 183; a
            // width of 800 gives 60 by 305.
            float ratio = ScreenManager.ContentResolution.Width / 800f;
            Size = new Vector2(Width * ratio, 305 * ratio);
        }

        /// <summary>
        /// Loads the content.
        /// </summary>
        protected override void LoadContent()
        {
            base.LoadContent();
            textBox.Font = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Large");
        }
    }
}
