/*
 * Word-wraps Text into a StringBuilder, and that builder is what gets drawn. Organize rebuilds the
 * wrapped text when the text, font, AutoSize or width changes. It inserts \r\n at explicit breaks
 * and wherever a line would exceed the width, then sets the height to the line count times the
 * font's line spacing. Resize is subscribed after Organize on the same events, so with AutoSize it
 * then measures the freshly wrapped text.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Text;

namespace DalviLia.Framework.Forms
{
    public class TextBox : Control
    {
        #region Fields

        public event EventHandler TextChanged;

        private int organizedWidth;
        private string text;

        #endregion

        #region Constructors

        public TextBox(ScreenManager screenManager) :
            base(screenManager)
        {
            this.text = "";
            this.StringBuilder = new StringBuilder();

            this.AutoSizeChanged += this.Organize;
            this.SizeChanged += delegate(object sender, EventArgs e)
            {
                // Organize itself assigns Size; re-wrapping only when the width differs from the
                // last wrapped width keeps height-only changes from rebuilding the text.
                if (this.organizedWidth != this.Size.Width)
                    this.Organize(sender, e);
            };
            this.FontChanged += this.Organize;
            this.TextChanged += this.Organize;

            this.AutoSizeChanged += this.Resize;
            this.SizeChanged += this.Resize;
            this.FontChanged += this.Resize;
            this.TextChanged += this.Resize;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Holds the wrapped text with \r\n breaks; Draw and Resize use it rather than Text.
        /// </summary>
        protected StringBuilder StringBuilder { get; private set; }

        public string Text
        {
            get { return this.text; }
            set
            {
                if (this.text != value)
                {
                    this.text = value;
                    if (this.TextChanged != null)
                        this.TextChanged(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Methods

        private void Resize(object sender, EventArgs e)
        {
            if (this.AutoSize)
            {
                if (this.Font != null)
                    this.Size = (Size)this.Font.MeasureString(this.StringBuilder);
                else
                    this.Size = Size.Empty;
            }
        }

        private void Organize(object sender, EventArgs e)
        {
            this.Organize();
        }

        private void Organize()
        {
            this.StringBuilder.Clear();

            // Check if the font and the text are defined.
            if (this.Font == null || this.Text == null)
                return;

            // Calculate the line width or the maximum value if the text box should be automatically resized.
            int lineWidth = this.AutoSize ? Int32.MaxValue : this.Size.Width;
            // topIndex is where the current line starts in Text; casaIndex is the last space on
            // that line, or topIndex when there is none.
            int topIndex = 0;
            int casaIndex = topIndex;
            int linesCount = 1;

            for (int index = 0; index < this.Text.Length; index++)
            {
                if (this.Text[index] == '\r' || this.Text[index] == '\n')
                {
                    // Skip \n if \r is encouered.
                    if (this.Text[index] == '\r' && index + 1 < this.Text.Length && this.Text[index + 1] == '\n')
                        index++;
                    // A lone \r, a lone \n and \r\n each become a single \r\n and start a new
                    // line.
                    this.StringBuilder.Append('\r');
                    this.StringBuilder.Append('\n');
                    topIndex = index + 1;
                    casaIndex = topIndex;
                    linesCount++;
                }
                else
                {
                    if (this.Text[index] == ' ')
                        casaIndex = index;
                    this.StringBuilder.Append(this.Text[index]);
                    // Earlier lines already fit, so a width over lineWidth means the current line
                    // overflowed.
                    float length = this.Font.MeasureString(this.StringBuilder).X;
                    if (length > lineWidth)
                    {
                        // With no space on the line, only the last character is removed and index
                        // steps back so that character is read again. Otherwise the space and
                        // everything after it are removed, and index is set to the space so the
                        // loop resumes past it. Example: if "ab c" fits but "ab cd" does not,
                        // casaIndex 2 and index 4 delete " cd", and the next line starts at "c".
                        int deleteLength = casaIndex == topIndex ? 1 : index - casaIndex + 1;
                        index -= deleteLength;
                        if (casaIndex != topIndex)
                            index++;
                        this.StringBuilder.Remove(this.StringBuilder.Length - deleteLength, deleteLength);
                        // Reached when a line's first character alone is wider than the width,
                        // which no break can fix.
                        if (topIndex == index + 1)
                            throw new ArgumentException("Invalid size detected.");
                        this.StringBuilder.Append('\r');
                        this.StringBuilder.Append('\n');
                        topIndex = index + 1;
                        casaIndex = topIndex;
                        linesCount++;
                    }
                }
            }

            // Width is kept, and empty text still counts as one line.
            this.Size = new Size(this.Size.Width, linesCount * this.Font.LineSpacing);
            this.organizedWidth = this.Size.Width;
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            if (this.Font != null)
                this.SpriteBatch.DrawString(this.GlobalTransform, this.Font, this.StringBuilder, this.Position, this.Color, this.Rotation, this.Origin - new Vector2(this.Margin.Left, this.Margin.Top), this.Scale, SpriteEffects.None, 0);
        }

        #endregion
    }
}
