/*
 * Describes a picture shown during a tutorial: a texture name and position fixed at construction,
 * with a loaded Texture2D, opacity and rotation settable later.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PrinoZa.Tutorials.Instruction
{
	public class PictureInstructionElement : InstructionElement
	{
		public Vector2 Position { get; private set; }

		public string Texture { get; private set; }

		public Texture2D Texture2D { get; set; }
		
		public float Opacity { get; set; }

		public float Rotation { get; set; }
		
		public PictureInstructionElement (string texture, Vector2 position)
		{
			// Null or empty texture names are rejected.
			if (texture == null) {
				throw new ArgumentNullException ("texture");
			}
			if (texture == "") {
				throw new ArgumentException ();
			}
			Position = position;
			Texture = texture;
		}
	}
}
