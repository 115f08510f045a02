/*
 * A 1.5 second wait that shows the given text at position (0.5, 0.5).
 */
using System;

using Microsoft.Xna.Framework;

using PrinoZa.Tutorials.Instruction;

namespace PrinoZa.Tutorials.Section
{
	public class WatchSection : WaitSection
	{
		public WatchSection (TimeSpan? time, string text) : base(time, TimeSpan.FromSeconds (1.5))
		{
			InstructionElements.Add (new TextInstructionElement (text, new Vector2 (0.5f, 0.5f)));
		}
	}
}
