/*
 * Adds scale keyframes to a picture for each drum note between two times: full size, dipping to
 * 0.8 around each note and back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;

using PrinoZa.Entities;

namespace PrinoZa.Tutorials.Instruction
{
	public class DrumInstructionElement : ScalingInstructionElement
	{
		public DrumInstructionElement (string texture, Vector2 position, TimeSpan startTime, TimeSpan endTime, global::PrinoZa.Entities.Sheet sheet) : base(texture, position)
		{
			List<Note> notes = sheet.Notes.Where (note => note.Type == NoteType.Drum && note.PlayPosition > startTime).TakeWhile (note => note.PlayPosition < endTime).ToList ();

			Add (1f, TimeSpan.Zero);
			foreach (var note in notes) {
				// Keys use the note's first point: for 10 s, 1 at 9.9 s, 0.8 at 10 s and 10.3 s, 1
				// at 10.75 s.
				Add (1f, note.Points [0].PlayPosition + TimeSpan.FromSeconds (-.1));
				Add (.8f, note.Points [0].PlayPosition);

				Add (.8f, note.Points [0].PlayPosition + TimeSpan.FromSeconds (.3));
				Add (1f, note.Points [0].PlayPosition + TimeSpan.FromSeconds (.75));
			}
			Add (1f, endTime);
		}
	}
}
