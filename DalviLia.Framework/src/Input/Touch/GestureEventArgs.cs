#region Using Statements

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input.Touch;

#endregion

namespace DalviLia.Framework.Input.Touch
{
	/// <summary>
	/// Represents information used when a gesture is sampled
	/// </summary>
	public class GestureEventArgs : EventArgs
	{
		/// <summary>
		/// Instance pool. Available holds free instances and Unavailable holds those handed out
		/// since the last Clear.
		/// </summary>
		private static readonly Queue<GestureEventArgs> Available = new Queue<GestureEventArgs>();
		private static readonly Queue<GestureEventArgs> Unavailable = new Queue<GestureEventArgs>();

		private GestureEventArgs()
		{ }

		/// <summary>
		/// Gets the id of the touch that sampled the gesture
		/// </summary>
		public int Id { get; private set; }

		/// <summary>
		/// Gets the sample taken
		/// </summary>
		public GestureSample Gesture { get; private set; }

		internal static GestureEventArgs New(int id, GestureSample gesture)
		{
			// A reused instance has its fields overwritten, so a reference kept from an earlier
			// frame changes.
			var args = Available.Count > 0 ? Available.Dequeue() : new GestureEventArgs();
			args.Id = id;
			args.Gesture = gesture;
			Unavailable.Enqueue(args);

			return args;
		}

		/// <summary>
		/// Makes every handed-out instance reusable again.
		/// </summary>
		internal static void Clear()
		{
			while (Unavailable.Count > 0)
			{
				Available.Enqueue(Unavailable.Dequeue());
			}
		}
	}
}
