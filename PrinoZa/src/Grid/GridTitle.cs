using System;
using DalviLia.Framework.Forms;

namespace PrinoZa.Grid
{
    /// <summary>
    /// Title text whose size follows its text box.
    /// </summary>
    public class GridTitle : UIElement
    {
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
        /// Initializes a new instance of the <see cref="GridTitle"/> class.
        /// </summary>
        public GridTitle()
        {
            textBox = new TextBox(ScreenManager);
            textBox.SizeChanged += TextBox_SizeChanged;
            Controls.Add(textBox);
        }

        /// <summary>
        /// Text box size changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void TextBox_SizeChanged(object sender, EventArgs e)
        {
            // Height is the font's line spacing, so it is one line high whatever the glyphs.
            Size = new Microsoft.Xna.Framework.Vector2(textBox.Size.Width, textBox.Font.LineSpacing);
        }

        /// <summary>
        /// Loads the content.
        /// </summary>
        protected override void LoadContent()
        {
            base.LoadContent();
            textBox.Font = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Medium");
        }
    }
}
