using System;
using Microsoft.Xna.Framework;
using PrinoZa.MenuLayer;
using DalviLia.Framework.Forms;

namespace PrinoZa.Grid
{
    /// <summary>
    /// Tappable section header whose touch area is larger than its drawn size.
    /// </summary>
    public class GridHeader : UIElement
    {
        private TextBox textBox;
        private Rectangle hitRectangle;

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
        /// Determines whether the specified vector is in this instance's bounds.
        /// </summary>
        /// <returns><c>true</c> if this instance is in bounds the specified vector; otherwise, <c>false</c>.</returns>
        /// <param name="vector">Vector.</param>
        public override bool InBounds(Vector2 vector)
        {
            // Uses the padded hitRectangle, not Size, so taps just outside the text still count.
            return hitRectangle.Contains((int)vector.X, (int)vector.Y);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridHeader"/> class.
        /// </summary>
        public GridHeader()
        {
            Selectable = true;
            textBox = new TextBox(ScreenManager);
            textBox.SizeChanged += TextBox_SizeChanged;
            Controls.Add(textBox);
            Controls.Add(new TapBehavior(this));
            OpacityChanged += (sender, e) =>
            {
                textBox.Opacity = Opacity;
            };
        }

        /// <summary>
        /// Text box size changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void TextBox_SizeChanged(object sender, EventArgs e)
        {
            // Height fits one text line plus four margins, width adds one spacing to the text.
            Size = new Vector2(textBox.Size.Width + Menu.SpacingPixels, textBox.Font.LineSpacing + Menu.MarginPixels * 4);
            // Extends the hit area by one spacing left and right and by two spacings above and
            // below.
            hitRectangle = new Rectangle(-(int)Menu.SpacingPixels, -(int)Menu.SpacingPixels * 2, Size.Width + (int)Menu.SpacingPixels, Size.Height + (int)Menu.SpacingPixels * 2);
        }

        /// <summary>
        /// Initialize this instance.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Offset by one margin, matching one of the four margins in the height.
            textBox.Position = new Vector2(0, (int)Menu.MarginPixels);
        }

        /// <summary>
        /// Loads the content.
        /// </summary>
        protected override void LoadContent()
        {
            base.LoadContent();
            textBox.Font = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Small");
        }
    }
}
