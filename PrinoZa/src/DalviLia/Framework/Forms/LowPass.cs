/*
 * Eases a value toward a target at the same speed at any frame rate: each TimeStep of elapsed time
 * keeps a 1 - Alpha share of the gap, and the value snaps to the target once the gap is within
 * Epsilon.
 */
using System;
using Microsoft.Xna.Framework;

namespace DalviLia.Framework.Forms
{
	public class LowPass
	{
		#region Properties

		public float Alpha { get; set; }

		public float TimeStep { get; set; }

		public float Epsilon { get; set; }

		#endregion
		#region Initialization

		public LowPass()
		{
			Alpha = 1;
			TimeStep = 1.0f / 60.0f;
			Epsilon = 0;
		}

		#endregion
		#region Members

		public float Solve(float dt, float from, float to)
		{
			float d = from - to;

			if (Math.Abs(d) > Epsilon)
				return (float)(to + Math.Pow(1 - Alpha, dt / TimeStep) * d);

			return to;
		}

		#endregion
	}
}
