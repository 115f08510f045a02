/*
 * Integrates one-dimensional motion with Heun's method, stepping a Vector2 that holds position in
 * X and velocity in Y across an interval split into equal steps. The forces are friction opposing
 * the velocity and a spring that pulls back only when the position leaves the range 0 to Distance.
 */
using System;
using Microsoft.Xna.Framework;

namespace DalviLia.Framework.Forms
{
	public class SpringSimulation
	{
		#region Properties

		private float StepSize { get; set; }

		public float Mass { get; set; }

		public float Gravity { get; set; }

		public float Friction { get; set; }

		public float Stiffness { get; set; }

		public float Distance { get; set; }

		#endregion
		#region Initialization

		public SpringSimulation()
		{
			Mass = 1;
			Gravity = 10;
			Friction = 0;
			Stiffness = 0;
			Distance = 0;
		}

		#endregion
		#region Members

		private Vector2 DifferentialEquation(float t, Vector2 y)
		{
			float x = y.X;
			float v = y.Y;

			// Friction is capped at what would stop the velocity within one step, so it never
			// reverses the motion. Solve sets StepSize before this runs.
			float dvdt = -Math.Sign(v) * Math.Min(Friction * Mass * Gravity, Mass * Math.Abs(v) / StepSize);
			
			if (x < 0)
				dvdt -= Stiffness * (x - 0);
			if (x > Distance)
				dvdt -= Stiffness * (x - Distance);

			return new Vector2(v, dvdt / Mass);
		}

		public Vector2 Solve(Vector2 interval, Vector2 initialValue, int steps)
		{
			Vector2 y = initialValue;
			float h = (interval.Y - interval.X) / steps;
			StepSize = h;

			for (int i = 0; i < steps; i++)
			{
				float t = interval.X + i * h;
				Vector2 k1 = h * DifferentialEquation(t, y);
				Vector2 k2 = h * DifferentialEquation(t + h, y + k1);

				y = y + (k1 + k2) / 2;
			}

			return y;
		}

		#endregion
	}
}
