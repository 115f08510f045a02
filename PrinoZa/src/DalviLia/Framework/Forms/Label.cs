/*
 * Wraps Text into lines no wider than MaxWidth, stops at MaxLines and ends the last kept line with
 * "...". Any change to font, text, width or line limit runs Resize through UpdateSize, which
 * rebuilds the shared string builder and sets Size. Draw renders that same builder, so the text on
 * screen is the text as last wrapped.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DalviLia.Framework.Forms
{
	public class Label : UIElement
	{
		private const string NewLine = "\r\n";
		private const string Ending = "...";

		private int maxLines;
		private int maxWidth;
		private string text = "";
		private StringBuilder stringBuilder = new StringBuilder();



		#region Properties

		public int Lines
		{
			get;
			private set;
		}

		public int MaxLines
		{
			get
			{
				return maxLines;
			}
			set
			{
				if (maxLines != value)
				{
					maxLines = value;
					if (MaxLinesChanged != null)
						MaxLinesChanged(this, EventArgs.Empty);
				}
			}
		}

		public int MaxWidth 
		{
			get
			{
				return maxWidth;
			}
			set
			{
				if (maxWidth != value)
				{
					maxWidth = value;
					if (MaxWidthChanged != null)
						MaxWidthChanged(this, EventArgs.Empty);
				}
			}
		}

		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				if (text != value)
				{
					text = value;
					if (TextChanged != null)
						TextChanged(this, EventArgs.Empty);
				}
			}
		}

		#endregion
		#region Events

		public event EventHandler MaxLinesChanged;
		public event EventHandler MaxWidthChanged;
		public event EventHandler TextChanged;

		#endregion
		#region Initialization

		/// <summary>
		/// Font changes are hooked too, because glyph widths decide where lines break.
		/// </summary>
		public Label()
		{
			FontChanged += UpdateSize;
			MaxLinesChanged += UpdateSize;
			MaxWidthChanged += UpdateSize;
			TextChanged += UpdateSize;
		}

		#endregion
		#region Members

		private void UpdateSize(object sender, EventArgs e)
		{
			Size = Resize();
		}

		protected override Size Resize()
		{
			base.Resize();

			// The builder is what Draw shows, so clearing it first means the early returns leave
			// nothing to draw.
			stringBuilder.Clear();

			if (Text == null || Font == null)
			{
				Lines = 0;
				return Size.Empty;
			}

			// A width of zero or less turns wrapping off: the whole text is one line, with any
			// line break characters left in it.
			if (MaxWidth <= 0)
			{
				stringBuilder.Append(Text);
				Lines = 1;

				// With AutoSize off, Size stays as it is, but the builder still holds the text to
				// draw.
				return AutoSize ? (Size)Font.MeasureString(stringBuilder) : Size;
			}

			int lastWhitespace = -1;
			int lineStart = 0;
			int currentLine = 1;

			for (int i = 0; i < Text.Length; i++)
			{
				// On the last allowed line, each step checks whether "..." would still fit after
				// the text so far. If it fits, the current position becomes the cut point, so a
				// later overflow cuts back to the last place where the ellipsis fits. A MaxLines
				// of zero or less never matches, because currentLine starts at 1, so there is no
				// line limit.
				if (currentLine == MaxLines)
				{
					stringBuilder.Append(Ending);
					float newWidth = Font.MeasureString(stringBuilder).X;
					stringBuilder.Remove(stringBuilder.Length - Ending.Length, Ending.Length);
					if (newWidth <= MaxWidth && (i - 1) >= lineStart && !Char.IsWhiteSpace(Text[i - 1]))
						lastWhitespace = i;
				}
				else if (Char.IsWhiteSpace(Text[i]))
					lastWhitespace = i;
				stringBuilder.Append(Text[i]);

				float width = Font.MeasureString(stringBuilder).X;
				if (Text[i] == '\r' || Text[i] == '\n' || width > MaxWidth)
				{
					// With no whitespace on this line, only the overflowing character is dropped
					// and the loop retries it on the next line; otherwise everything after the
					// last whitespace goes.
					// A single character wider than the line is kept on its own line instead.
					bool keepCharacter = lastWhitespace < lineStart && i == lineStart && currentLine != MaxLines;
					// Example: the line "ab cd" overflows at 'd' (i=4) with the last whitespace at
					// 2, so 4-2+1=3 characters (" cd") are removed and i goes back to 2; the next
					// line resumes at 'c'. A line break character is itself whitespace, so only
					// that character is removed.
					int charactersOverflow = keepCharacter ? 0 : (lastWhitespace < lineStart ? 0 : i - lastWhitespace) + 1;
					stringBuilder.Remove(stringBuilder.Length - charactersOverflow, charactersOverflow);
					i = keepCharacter ? i : (lastWhitespace < lineStart ? i - 1 : lastWhitespace);

					if (currentLine == MaxLines)
					{
						stringBuilder.Append(Ending);
						break;
					}

					stringBuilder.Append(NewLine);
					// A CRLF pair counts as one break; skipping its '\n' stops it from opening an
					// empty line.
					if (Text[i] == '\r' && i + 1 < Text.Length && Text[i + 1] == '\n')
						i++;

					// Setting lastWhitespace just below lineStart marks the new line as having no
					// break point yet.
					lastWhitespace = i;
					lineStart = i + 1;
					currentLine++;
				}
			}

			// Lines is the number of lines kept, including the last line that gets the ellipsis.
			Lines = currentLine;

			return AutoSize ? (Size)Font.MeasureString(stringBuilder) : Size;
		}

		public override void Draw(GameTime gameTime)
		{
			base.Draw(gameTime);

			// Draws the builder, not Text, so the wrapped and truncated form is what appears.
			if (Font != null)
				SpriteBatchExtensions.DrawString(SpriteBatch, GlobalTransform, Font, stringBuilder, Position, Color, Rotation, Origin, Scale, SpriteEffects.None, 0f);
		}

		#endregion
	}
}
