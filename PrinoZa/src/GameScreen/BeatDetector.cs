/*
 * Turns accelerometer readings into Beat events. It smooths the reading's length, weighting each
 * new sample by 0.7, and fires once each time the value rises above 1.3.
 */
using System;
using DalviLia.Framework.Devices.Sensors;

namespace PrinoZa.GameScreen
{
	public class BeatDetector
	{
		private bool previousState;

		private float acceleration = 1f;

		public event EventHandler Beat;

		public BeatDetector(Accelerometer accelerometer)
		{
			accelerometer.CurrentValueChanged += delegate(object sender, EventArgs e)
			{
				acceleration = acceleration * 0.3f + (sender as Accelerometer).CurrentValue.Length() * 0.7f;
				bool flag = acceleration > 1.3f;
				if (!previousState && flag && this.Beat != null)
				{
					this.Beat(this, EventArgs.Empty);
				}
				// Remembering the last state lets a sustained shake fire only one beat until the
				// value drops back below the threshold.
				previousState = flag;
			};
		}
	}
}
