#region Using Statements

using System;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;

#endregion

namespace DalviLia.Framework.Input.Touch
{
	/// <summary>
	/// A signature that all Touch event handlers must follow
	/// </summary>
	/// <param name="sender">The object that sent the event</param>
	/// <param name="touch">The touch information</param>
	public delegate void TouchEventHandler(object sender, TouchEventArgs touch);

	/// <summary>
	/// Represents information used when a touch event is invoked
	/// </summary>
	public class TouchEventArgs : EventArgs
	{
		/// <summary>
		/// Instance pool. Available holds free instances and Unavailable holds those handed out
		/// since the last Clear.
		/// </summary>
		private static readonly Queue<TouchEventArgs> Available = new Queue<TouchEventArgs>();
		private static readonly Queue<TouchEventArgs> Unavailable = new Queue<TouchEventArgs>();

		private TouchEventArgs()
		{ }

		/// <summary>
		/// Gets the id of the touch
		/// </summary>
		public int Id { get; private set; }

		/// <summary>
		/// Gets information about the touch
		/// </summary>
		public TouchLocation Touch { get; private set; }

		internal static TouchEventArgs New(int id, TouchLocation touch)
		{
			// A reused instance has its Id and Touch overwritten, so handlers that keep a
			// reference see later values.
			var args = Available.Count > 0 ? Available.Dequeue() : new TouchEventArgs();
			args.Id = id;
			args.Touch = touch;
			Unavailable.Enqueue(args);

			return args;
		}

		/// <summary>
		/// Called once per frame by InputManager before new touches are raised.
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
