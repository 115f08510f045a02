/*
 * Extends a picture with a timeline of scale keyframes, kept as two parallel lists that Add grows
 * together so each index pairs a scale with its time.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Microsoft.Xna.Framework;

namespace PrinoZa.Tutorials.Instruction
{
	public class ScalingInstructionElement : PictureInstructionElement
	{
		public ReadOnlyCollection<float> Scales {
			get;
			private set;
		}

		public ReadOnlyCollection<TimeSpan> Times {
			get;
			private set;
		}

		public TimeSpan ElapsedTime { get; set; }

		private List<float> scales = new List<float> ();

		private List<TimeSpan> times = new List<TimeSpan> ();

		public ScalingInstructionElement (string texture, Vector2 position) : base(texture, position)
		{
			// The read-only views wrap the live lists, so later Add calls show through them.
			Scales = new ReadOnlyCollection<float> (scales);
			Times = new ReadOnlyCollection<TimeSpan> (times);
			Opacity = 1;
		}

		public void Add (float scale, TimeSpan time)
		{
			scales.Add (scale);
			times.Add (time);
		}
	}
}
