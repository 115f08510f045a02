/*
 * A wait section lasting 1.5 seconds that shows an encouragement to retry at position (0.5, 0.5).
 */
using System;

using Microsoft.Xna.Framework;

using PrinoZa.Tutorials.Instruction;

namespace PrinoZa.Tutorials.Section
{
	public class FailedSection : WaitSection
	{
		public FailedSection (TimeSpan? time) : base(time, TimeSpan.FromSeconds(1.5))
		{
			InstructionElements.Add (new TextInstructionElement ("I'm sure you can do better.\r\nLet's try that again!", new Vector2 (0.5f, 0.5f)));
		}
	}
}
