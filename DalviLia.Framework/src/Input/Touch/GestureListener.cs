#region Using Statements

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using GestureType = Microsoft.Xna.Framework.Input.Touch.GestureType;

#endregion

namespace DalviLia.Framework.Input.Touch
{
	/// <summary>
	/// A signature that all Gesture event handlers must follow
	/// </summary>
	/// <param name="sender">The object that sent the event</param>
	/// <param name="gesture">The gesture information</param>
	public delegate void GestureEventHandler(object sender, GestureEventArgs gesture);

	/// <summary>
	/// Represents a gesture listener
	/// </summary>
	public sealed class GestureListener
	{
		/// <summary>
		/// Thresholds in touch position units. A touch must travel 21 before it is a drag, taps
		/// must stay under 42, and a double tap must land within 84 of the earlier tap.
		/// </summary>
		private const float DragDisplacement = 21f;
		private const float TapDisplacement = 42f;
		private const float DoubleTapDisplacement = 84f;
		/// <summary>
		/// Smoothing weight of each new frame's velocity sample.
		/// </summary>
		private const float FlickAlpha = .3f;
		private const float FlickVelocity = 100f;

		private static readonly TimeSpan TapTime = TimeSpan.FromMilliseconds(1000.0);
		private static readonly TimeSpan DoubleTapTime = TimeSpan.FromMilliseconds(300.0);

		/// <summary>
		/// Occurs when a gesture has been sampled
		/// </summary>
		public event GestureEventHandler Gesture;

		/// <summary>
		/// Parallel lists with one slot per active touch, all at the same index. Every add and
		/// remove must touch all of them.
		/// </summary>
		private readonly List<Vector2> delta = new List<Vector2>();
		private readonly List<GestureType> dragClassification = new List<GestureType>();
		private readonly List<bool> holdDisabled = new List<bool>();
		private readonly List<int> id = new List<int>();
		private readonly List<float> maxDisplacement = new List<float>();
		private readonly List<Vector2> position = new List<Vector2>();
		private readonly List<Vector2> startPosition = new List<Vector2>();
		private readonly List<TimeSpan> startTime = new List<TimeSpan>();
		/// <summary>
		/// Recent taps in time order, used to match a following press as a double tap.
		/// </summary>
		private readonly List<GestureSample> tap = new List<GestureSample>();
		private readonly List<bool> tapDisabled = new List<bool>();
		private readonly List<Vector2> velocity = new List<Vector2>();

		/// <summary>
		/// Gets the InputManager of this listener
		/// </summary>
		public InputManager InputManager { get; private set; }

		/// <summary>
		/// Gets or sets the enabled gestures
		/// </summary>
		public GestureType EnabledGestures { get; set; }

		/// <summary>
		/// Initializes a new instance of the GestureListener class
		/// </summary>
		/// <param name="inputManager">The InputManager that will use this listener</param>
		public GestureListener(InputManager inputManager)
		{
			if (inputManager == null)
				throw new ArgumentNullException("inputManager");

			InputManager = inputManager;
		}

		/// <summary>
		/// Taps are appended in time order, so expired ones form a prefix that is trimmed first.
		/// With a 300 ms window, a tap at 1.0 s is dropped at 1.3 s.
		/// </summary>
		private int IndexOfPreviousTap(Vector2 position)
		{
			// Get rid of the old taps
			var i = 0;

			for (; i < tap.Count; i++)
			{
				if (InputManager.TotalGameTime - tap[i].Timestamp >= DoubleTapTime)
				{
					continue;
				}

				break;
			}

			tap.RemoveRange(0, i);

			// Search for the closest tap that is not too far away
			i = 0;

			for (; i < tap.Count; i++)
			{
				if (Vector2.Distance(position, tap[i].Position) < DoubleTapDisplacement)
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Runs on press. A press within 300 ms and 84 units of a stored tap emits DoubleTap
		/// immediately, and the release will not also emit Tap.
		/// </summary>
		private void ProcessDoubleTap(int index)
		{
			// Check if there is a previous tap
			var i = IndexOfPreviousTap(position[index]);

			if (i >= 0)
			{
				// Sample gesture
				var s = new GestureSample(GestureType.DoubleTap, InputManager.TotalGameTime, position[index], Vector2.Zero, Vector2.Zero, Vector2.Zero);

				// Remove used tap
				tap.RemoveAt(i);

				// Disable further tap and hold samples
				tapDisabled[index] = true;

				// Invoke event
				OnGesture(GestureEventArgs.New(id[index], s));
			}
		}

		private void ProcessDrag(int index)
		{
			var displacement = position[index] - startPosition[index];

			// Should it be classified as a drag gesture
			if (dragClassification[index] == GestureType.None)
			{
				// Classification happens once, when the furthest distance reached hits 21, and
				// sticks for the rest of the touch.
				if (maxDisplacement[index] >= DragDisplacement)
				{
					// Check for horizontal drag
					if ((EnabledGestures & GestureType.HorizontalDrag) != 0 && Math.Abs(displacement.X) > Math.Abs(2f * displacement.Y))
					{
						// One axis must exceed twice the other. Displacement (30,10) is
						// horizontal, while (30,20) is a free drag.
						dragClassification[index] = GestureType.HorizontalDrag;
					}

					// Check for vertical drag
					else if ((EnabledGestures & GestureType.VerticalDrag) != 0 && Math.Abs(displacement.Y) > Math.Abs(2f * displacement.X))
					{
						dragClassification[index] = GestureType.VerticalDrag;
					}
					else
					{
						dragClassification[index] = GestureType.FreeDrag;
					}
				}
			}

			var classification = dragClassification[index];

			// If the dragging has been classified, invoke event
			if (classification != GestureType.None)
			{
				// Prepare drag delta and remove it if needed
				var deltaDrag = delta[index];

				// The delta is locked to the classified axis.
				if (classification == GestureType.HorizontalDrag)
				{
					deltaDrag.Y = 0f;
				}
				else if (classification == GestureType.VerticalDrag)
				{
					deltaDrag.X = 0f;
				}

				// Sample gesture
				var gesture = new GestureSample(classification, InputManager.TotalGameTime, position[index], Vector2.Zero, deltaDrag, Vector2.Zero);
				OnGesture(GestureEventArgs.New(id[index], gesture));
			}
		}

		/// <summary>
		/// A tap needs the touch to stay under 42 units from its start and be released within 1 s.
		/// </summary>
		private void ProcessTap(int index)
		{
			// If this was a tap then sample it and enqueue it
			if (!tapDisabled[index] && maxDisplacement[index] < TapDisplacement && InputManager.TotalGameTime - startTime[index] < TapTime)
			{
				// Sample gesture
				var gesture = new GestureSample(GestureType.Tap, InputManager.TotalGameTime, position[index], Vector2.Zero, Vector2.Zero, Vector2.Zero);
				tap.Add(gesture);

				// Send gesture event
				OnGesture(GestureEventArgs.New(id[index], gesture));
			}
		}

		/// <summary>
		/// Evaluated only on Moved updates, and it fires at most once per touch.
		/// </summary>
		private void ProcessHold(int index)
		{
			// If it has been held for a long time
			if (!holdDisabled[index] && maxDisplacement[index] < TapDisplacement && InputManager.TotalGameTime - startTime[index] >= TapTime)
			{
				// Sample gesture
				var gesture = new GestureSample(GestureType.Hold, InputManager.TotalGameTime, position[index], Vector2.Zero, Vector2.Zero, Vector2.Zero);

				// Disable future hold gestures
				holdDisabled[index] = true;

				// Send gesture event
				OnGesture(GestureEventArgs.New(id[index], gesture));
			}
		}

		/// <summary>
		/// Velocity is in units per second. Only the smoothed value at release matters.
		/// </summary>
		private void ProcessFlick(int index)
		{
			// If the velocity was high enough, sample it
			if (velocity[index].Length() >= FlickVelocity)
			{
				var sample = new GestureSample(GestureType.Flick, InputManager.TotalGameTime, Vector2.Zero, Vector2.Zero, velocity[index], Vector2.Zero);
				OnGesture(GestureEventArgs.New(id[index], sample));
			}
		}

		private void ProcessDragComplete(int index)
		{
			// If this was a drag gesture, sample its end
			if (dragClassification[index] != GestureType.None)
			{
				var gesture = new GestureSample(GestureType.DragComplete, InputManager.TotalGameTime, Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero);
				OnGesture(GestureEventArgs.New(id[index], gesture));
			}
		}

		/// <summary>
		/// Gets whether a given touch will sample a tap gesture
		/// </summary>
		/// <param name="id">The id of the touch</param>
		/// <returns>True if a touch will sample a tap gesture if it is lifted, false otherwise</returns>
		public bool CanBeTap(int id)
		{
			// Throws for ids that are not currently down.
			var i = this.id.IndexOf(id);

			if (i == -1)
			{
				throw new ArgumentException();
			}

			return !tapDisabled[i] && maxDisplacement[i] < TapDisplacement && InputManager.TotalGameTime - startTime[i] < TapTime;
		}

		/// <summary>
		/// Gets whether a given touch will sample a hold gesture
		/// </summary>
		/// <param name="id">The id of the touch</param>
		/// <returns>True if a touch will sample a hold gesture, false otherwise</returns>
		public bool CanBeHold(int id)
		{
			var i = this.id.IndexOf(id);

			if (i == -1)
			{
				throw new ArgumentException("id");
			}

			return !holdDisabled[i] && maxDisplacement[i] < TapDisplacement && InputManager.TotalGameTime - startTime[i] >= TapTime;
		}

		/// <summary>
		/// Gets the position of a given touch
		/// </summary>
		/// <param name="id">The id of the touch</param>
		/// <returns>The position of the touch</returns>
		public Vector2 GetPosition(int id)
		{
			var i = this.id.IndexOf(id);

			if (i == -1)
			{
				throw new ArgumentException("id");
			}

			return position[i];
		}

		private void OnGesture(GestureEventArgs e)
		{
			if (Gesture != null)
			{
				Gesture(this, e);
			}
		}

		internal void UpdateState(TouchLocation touch)
		{
			// The index is -1 for Pressed. Moved and Released rely on an earlier Pressed for the
			// same id, which InputManager guarantees.
			var index = id.IndexOf(touch.Id);

			switch (touch.State)
			{
				case TouchLocationState.Pressed:

					// New touch, so start collecting information on it
					id.Add(touch.Id);
					startTime.Add(InputManager.TotalGameTime);
					startPosition.Add(touch.Position);
					position.Add(touch.Position);
					delta.Add(Vector2.Zero);
					velocity.Add(Vector2.Zero);
					maxDisplacement.Add(0);
					dragClassification.Add(GestureType.None);
					tapDisabled.Add(false);
					holdDisabled.Add(false);

					// If double tap is enabled, process it
					if ((EnabledGestures & GestureType.DoubleTap) != 0)
					{
						// The new touch is the last entry in the lists.
						ProcessDoubleTap(id.IndexOf(touch.Id));
					}

					break;

				case TouchLocationState.Moved:

					// Update information
					delta[index] = touch.Position - position[index];
					position[index] = touch.Position;
					// This is an exponential average: v = 0.7v + 0.3(delta / frame time), using
					// the target frame time. A 10 unit move at 1/60 s samples 600/s, so v becomes
					// 180 on the first frame, already above the flick threshold of 100.
					velocity[index] = velocity[index] * (1 - FlickAlpha) + ((delta[index] / (float) InputManager.Game.TargetElapsedTime.TotalSeconds) * FlickAlpha);
					maxDisplacement[index] = Math.Max(Vector2.Distance(touch.Position, startPosition[index]), maxDisplacement[index]);

					// Process gestures
					if ((EnabledGestures & (GestureType.FreeDrag | GestureType.HorizontalDrag | GestureType.VerticalDrag)) != 0)
					{
						ProcessDrag(index);
					}

					if ((EnabledGestures & GestureType.Hold) != 0)
					{
						ProcessHold(index);
					}

					break;

				case TouchLocationState.Released:

					// Process gestures
					if ((EnabledGestures & GestureType.Tap) != 0)
					{
						ProcessTap(index);
					}

					if ((EnabledGestures & GestureType.Flick) != 0)
					{
						ProcessFlick(index);
					}

					if ((EnabledGestures & GestureType.DragComplete) != 0)
					{
						ProcessDragComplete(index);
					}

					// Remove the touch
					id.RemoveAt(index);
					startTime.RemoveAt(index);
					startPosition.RemoveAt(index);
					position.RemoveAt(index);
					delta.RemoveAt(index);
					velocity.RemoveAt(index);
					maxDisplacement.RemoveAt(index);
					dragClassification.RemoveAt(index);
					tapDisabled.RemoveAt(index);
					holdDisabled.RemoveAt(index);

					break;
			}
		}
	}
}
