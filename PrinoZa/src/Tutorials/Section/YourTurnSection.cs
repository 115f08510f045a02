/*
 * A 1.5 second wait showing a prompt that the user's turn begins, at position (0.5, 0.5).
 */
using System;

using Microsoft.Xna.Framework;

using PrinoZa.Tutorials.Instruction;

namespace PrinoZa.Tutorials.Section
{
	public class YourTurnSection : WaitSection
	{
		public YourTurnSection (TimeSpan? time) : base(time, TimeSpan.FromSeconds (1.5))
		{
			InstructionElements.Add (new TextInstructionElement ("Now it's your turn!", new Vector2 (0.5f, 0.5f)));
		}
	}
}
