/*
 * Describes a text message placed at a position; a null text is rejected but an empty one is
 * allowed.
 */
using System;

using Microsoft.Xna.Framework;

namespace PrinoZa.Tutorials.Instruction
{
	public class TextInstructionElement : InstructionElement
	{
		public string Text { get; private set; }

		public Vector2 Position { get; private set; }

		public TextInstructionElement (string text, Vector2 position)
		{
			if (text == null) {
				throw new ArgumentNullException ("text");
			}
			Position = position;
			Text = text;
		}
	}
}
