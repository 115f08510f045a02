/*
 * Lays out Text into a StringBuilder and draws that builder. Resize wraps at whitespace to fit
 * MaxWidth, breaks at CR or LF, and on line MaxLines cuts the text with "..." appended. It runs
 * whenever the font, width, line limit or text changes, and sets Size to the measured result when
 * AutoSize is on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework.Graphics;
using System;
using System.Text;

namespace DalviLia.Framework.Forms
{
    public class Label : UIElement
    {
        /// <summary>
        /// Every wrapped or explicit break is written as CRLF, whatever the source used.
        /// </summary>
        const string NewLine = "\r\n";
        const string Ending = "...";

        int maxLines;
        /// <summary>
        /// A value of zero or less disables wrapping.
        /// </summary>
        int maxWidth;
        StringBuilder stringBuilder = new StringBuilder();
        string text = "";

        public int Lines { get; private set; }

        public int MaxLines
        {
            get { return maxLines; }
            set
            {
                if (maxLines != value)
                {
                    maxLines = value;
                    if (MaxLinesChanged != null) MaxLinesChanged(this, EventArgs.Empty);
                }
            }
        }

        public int MaxWidth
        {
            get { return maxWidth; }
            set
            {
                if (maxWidth != value)
                {
                    maxWidth = value;
                    if (MaxWidthChanged != null) MaxWidthChanged(this, EventArgs.Empty);
                }
            }
        }

        public string Text
        {
            get { return text; }
            set
            {
                if (text != value)
                {
                    text = value;
                    if (TextChanged != null) TextChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler MaxLinesChanged;
        public event EventHandler MaxWidthChanged;
        public event EventHandler TextChanged;

        public Label()
        {
            FontChanged += UpdateSize;
            MaxWidthChanged += UpdateSize;
            MaxLinesChanged += UpdateSize;
            TextChanged += UpdateSize;
        }

        void UpdateSize(object sender, EventArgs e)
        {
            Size = Resize();
        }

        protected override Size Resize()
        {
            base.Resize();
            stringBuilder.Clear();
            // With no text or font the builder stays empty, so Draw shows nothing.
            if (Text == null || Font == null)
            {
                Lines = 0;
                return Size.Empty;
            }
            if (MaxWidth <= 0)
            {
                stringBuilder.Append(Text);
                // Lines reports 1 here even if Text contains line breaks.
                Lines = 1;
                return AutoSize ? (Size)Font.MeasureString(stringBuilder) : Size;
            }
            // space is the last break candidate and start is where the current line begins in
            // Text. space < start means this line has no break point yet. A MaxLines of zero or
            // less never matches lines, so it sets no limit.
            int space = -1, start = 0, lines = 1;
            for (int i = 0; i < Text.Length; i++)
            {
                if (lines == MaxLines)
                {
                    stringBuilder.Append(Ending);
                    float width = Font.MeasureString(stringBuilder).X;
                    stringBuilder.Remove(stringBuilder.Length - Ending.Length, Ending.Length);
                    // On the last line a position counts as a break only if the text so far plus
                    // "..." still fits and it follows a non-space character.
                    if (width <= MaxWidth && i - 1 >= start && !char.IsWhiteSpace(Text[i - 1])) space = i;
                }
                else if (char.IsWhiteSpace(Text[i])) space = i;
                stringBuilder.Append(Text[i]);
                float stringWidth = Font.MeasureString(stringBuilder).X;
                if (Text[i] == '\r' || Text[i] == '\n' || stringWidth > MaxWidth)
                {
                    // Without a break point in this line only the overflowing character is
                    // dropped, unless it is alone on a line that is not the last; otherwise
                    // everything after the break point is dropped.
                    bool alone = space < start && i == start && lines != MaxLines;
                    int length = alone ? 0 : (space < start ? 0 : i - space) + 1;
                    stringBuilder.Remove(stringBuilder.Length - length, length);
                    // Example: "hello world" first overflows at i=7 with space=5, so 3 characters
                    // " wo" are removed and scanning resumes at index 6. A lone character that
                    // overflows is kept and skipped past, because revisiting it would loop
                    // forever.
                    i = (space < start) ? (alone ? i : i - 1) : space;
                    if (lines == MaxLines)
                    {
                        stringBuilder.Append(Ending);
                        break;
                    }
                    else stringBuilder.Append(NewLine);
                    // A CRLF pair is consumed as a single break.
                    if (Text[i] == '\r' && i + 1 < Text.Length && Text[i + 1] == '\n') i++;
                    // Setting space below the new start marks the new line as having no break
                    // point.
                    space = i;
                    start = i + 1;
                    lines++;
                }
            }
            Lines = lines;
            return AutoSize ? (Size)Font.MeasureString(stringBuilder) : Size;
        }

        /// <summary>
        /// Draws the builder from the last Resize, not Text itself.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            if (Font != null) SpriteBatch.DrawString(GlobalTransform, Font, stringBuilder, Position, Color, Rotation, Origin, Scale, SpriteEffects.None, 0f);
        }
    }
}
