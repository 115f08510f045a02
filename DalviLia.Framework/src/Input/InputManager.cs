#region Using Statements

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using DalviLia.Framework.Input.Touch;
using DalviLia.Framework.Threading;

#endregion

namespace DalviLia.Framework.Input
{
	/// <summary>
	/// A signature that all ButtonPress event handlers must follow
	/// </summary>
	/// <param name="sender">The object that sent the event</param>
	/// <param name="button">The button that triggered the event</param>
	public delegate void ButtonPressEventHandler(object sender, Buttons button);

	/// <summary>
	/// A signature that all KeyPress event handlers must follow
	/// </summary>
	/// <param name="sender">The object that sent the event</param>
	/// <param name="key">The key that triggered the event</param>
	public delegate void KeyPressEventHandler(object sender, Keys key);

	/// <summary>
	/// A class that keeps track of that state of various input devices
	/// </summary>
	public sealed class InputManager : GameComponent
	{
		/// <summary>
		/// Represents the id of the mouse in TouchEventArgs
		/// </summary>
		public const int MouseId = -1;

		/// <summary>
		/// Buttons and keys seen down at the last poll. Comparing against these lists turns polled
		/// state into press and release edges.
		/// </summary>
		private readonly List<Buttons> pressedButtons = new List<Buttons>();
		private readonly List<Keys> pressedKeys = new List<Keys>();
		/// <summary>
		/// Holds the last known state of each touch that is currently down, with at most one entry
		/// per id.
		/// </summary>
		private readonly List<TouchLocation> touches = new List<TouchLocation>();

		/// <summary>
		/// Occurs when a button is pressed
		/// </summary>
		public event ButtonPressEventHandler ButtonPressed;

		/// <summary>
		/// Occurs when a button is released
		/// </summary>
		public event ButtonPressEventHandler ButtonReleased;

		/// <summary>
		/// Occurs when a key is pressed
		/// </summary>
		public event KeyPressEventHandler KeyPressed;

		/// <summary>
		/// Occurs when a key is released
		/// </summary>
		public event KeyPressEventHandler KeyReleased;

		/// <summary>
		/// Gets the dispatcher of this manager
		/// </summary>
		public Dispatcher Dispatcher { get; private set; }

		/// <summary>
		/// Gets the listener for gestures
		/// </summary>
		public GestureListener GestureListener { get; private set; }

		/// <summary>
		/// Gets or sets whether the gamepad is enabled
		/// </summary>
		public bool IsGamePadEnabled { get; set; }

		/// <summary>
		/// Gets or sets whether the keyboard is enabled
		/// </summary>
		public bool IsKeyboardEnabled { get; set; }

		/// <summary>
		/// Gets or sets whether the mouse is enabled
		/// </summary>
		public bool IsMouseEnabled { get; set; }

		/// <summary>
		/// Gets or sets whether the mouse is visible
		/// </summary>
		public bool IsMouseVisible
		{
			get { return Game.IsMouseVisible; }
			set { Game.IsMouseVisible = value; }
		}

		/// <summary>
		/// Gets or sets whether the touch panel is enabled
		/// </summary>
		public bool IsTouchPanelEnabled { get; set; }

		/// <summary>
		/// Gets or sets whether the mouse is treated as a touch event
		/// </summary>
		public bool IsVirtualTouchEnabled { get; set; }

		/// <summary>
		/// Gets the total game time that has passed
		/// </summary>
		public TimeSpan TotalGameTime { get; private set; }

		/// <summary>
		/// Initializes a new instance of the InputManager class
		/// </summary>
		/// <param name="dispatcher">The dispatcher of this manager</param>
		public InputManager(Dispatcher dispatcher)
			: base(dispatcher.Game)
		{
			IsVirtualTouchEnabled = true;
			IsGamePadEnabled = true;
			IsKeyboardEnabled = true;
			// The touch panel starts enabled only when the device reports one as connected.
			IsTouchPanelEnabled = TouchPanel.GetCapabilities().IsConnected;
			Dispatcher = dispatcher;
			GestureListener = new GestureListener(this);
			// Orientation changes release every touch. The release is queued on the dispatcher's
			// Update phase instead of running inside the window event.
			Game.Window.OrientationChanged += (sender, e) => Dispatcher.BeginInvoke(DispatcherType.Update, new Action(ReleaseTouches));
		}

		/// <summary>
		/// Release all the touches
		/// </summary>
		public void ReleaseTouches()
		{
			// Walk backwards, because each Released transition removes its entry from touches.
			for (var i = touches.Count - 1; i >= 0; i--)
			{
				// The previous state is passed as both old and new. The stored touch is down, so
				// FixTouchContinuity turns this into Released at the last known position.
				OnTouchEvent(new TouchLocation(touches[i].Id, TouchLocationState.Released, touches[i].Position, touches[i].State, touches[i].Position));
			}
		}

		private void OnTouchEvent(TouchLocation touch)
		{
			// The Invalid sentinel means this id has no recorded state yet.
			var touch1 = new TouchLocation(touch.Id, TouchLocationState.Invalid, Vector2.Zero);

			// First find the state of the touch on the last update
			for (var i = 0; i < touches.Count; i++)
			{
				var t = touches[i];

				if (t.Id == touch.Id)
				{
					touch1 = touches[i];
				}
			}

			// If there has been no update yet and is not a press event, return
			if (touch1.State == TouchLocationState.Invalid && touch.State != TouchLocationState.Pressed)
			{
				// A move or release for an id that was never pressed is dropped. This way the
				// mouse, polled as Released every frame, emits nothing until it is pressed.
				return;
			}

			// Update the touch event so that is matches the new state
			touch = FixTouchContinuity(touch1, touch);

			// We now have a touch state transition. Find the kind of transition and process it
			switch (touch.State)
			{
				case TouchLocationState.Pressed:

					// Touch is newly pressed, so invoke the touch event
					touches.Add(touch);

					// Event args are pooled and reused after the next TouchEventArgs.Clear, so
					// handlers must not keep them.
					if (Touch != null)
					{
						Touch(this, TouchEventArgs.New(touch.Id, touch));
					}

					// Update the gesture listener as well
					GestureListener.UpdateState(touch);
					break;

				case TouchLocationState.Moved:

					// Touch has been moved, to update in list and invoke event
					for (var i = 0; i < touches.Count; i++)
					{
						var t = touches[i];

						if (t.Id == touch.Id)
						{
							touches[i] = touch;
						}
					}

					if (Touch != null)
					{
						Touch(this, TouchEventArgs.New(touch.Id, touch));
					}

					// Update the gesture listener as well
					GestureListener.UpdateState(touch);
					break;

				case TouchLocationState.Released:

					// Touch has been released, so invoke event and remove it from the list of touches
					for (var i = 0; i < touches.Count; i++)
					{
						if (touches[i].Id == touch.Id)
						{
							touches.RemoveAt(i);
						}
					}

					// Update the gesture listener as well
					GestureListener.UpdateState(touch);

					// On release the gesture listener runs before Touch handlers, unlike Pressed
					// and Moved.
					if (Touch != null)
					{
						Touch(this, TouchEventArgs.New(touch.Id, touch));
					}
					break;
			}
		}

		/// <summary>
		/// Derives the transition from whether the touch was down before and is down now. For
		/// example, Pressed followed by Pressed becomes Moved, and two up states become Invalid,
		/// which the switch ignores.
		/// </summary>
		private static TouchLocation FixTouchContinuity(TouchLocation touch1, TouchLocation touch2)
		{
			var down1 = touch1.State == TouchLocationState.Pressed || touch1.State == TouchLocationState.Moved;
			var down2 = touch2.State == TouchLocationState.Pressed || touch2.State == TouchLocationState.Moved;

			TouchLocationState state;

			if (down1 && down2)
			{
				state = TouchLocationState.Moved;
			}
			else if (down1 && !down2)
			{
				state = TouchLocationState.Released;
			}
			else if (!down1 && down2)
			{
				state = TouchLocationState.Pressed;
			}
			else
			{
				state = TouchLocationState.Invalid;
			}

			// A release keeps the last position the touch had while it was down.
			var position = down2 ? touch2.Position : touch1.Position;
			return new TouchLocation(touch1.Id, state, position, touch1.State, touch1.Position);
		}

		/// <summary>
		/// Gets whether a given button is pressed
		/// </summary>
		/// <param name="button">The button to check for</param>
		/// <returns>True if the button is pressed</returns>
		public bool IsButtonDown(Buttons button)
		{
			return pressedButtons.Contains(button);
		}

		/// <summary>
		/// Gets whether a given button is not pressed
		/// </summary>
		/// <param name="button">The button to check for</param>
		/// <returns>True if the button is not pressed</returns>
		public bool IsButtonUp(Buttons button)
		{
			return !IsButtonDown(button);
		}

		/// <summary>
		/// Gets whether a given key is pressed
		/// </summary>
		/// <param name="key">The key to check for</param>
		/// <returns>True if the key is pressed</returns>
		public bool IsKeyDown(Keys key)
		{
			return pressedKeys.Contains(key);
		}

		/// <summary>
		/// Gets whether a given key is pressed not
		/// </summary>
		/// <param name="key">The key to check for</param>
		/// <returns>True if the key is pressed not</returns>
		public bool IsKeyUp(Keys key)
		{
			return !IsKeyDown(key);
		}

		/// <summary>
		/// Gets the position of a given touch
		/// </summary>
		/// <param name="id">The id of the touch</param>
		/// <returns>The position of the touch</returns>
		public Vector2 GetPosition(int id)
		{
			for (var i = 0; i < touches.Count; i++)
			{
				var t = touches[i];

				if (t.Id == id)
				{
					return touches[i].Position;
				}
			}

			// Throws when the id is not a touch that is currently down.
			throw new ArgumentException();
		}

		/// <summary>
		/// Reads input data
		/// </summary>
		/// <param name="gameTime">Information about time during the tick</param>
		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			// Stored before polling, so gesture timing in this frame reads this frame's time.
			TotalGameTime = gameTime.TotalGameTime;

			// Reset events that will be reused
			TouchEventArgs.Clear();
			// Returns the previous frame's event args to their pools before new events are raised.
			GestureEventArgs.Clear();

			if (IsGamePadEnabled)
			{
				UpdateGamePadState();
			}

			if (IsKeyboardEnabled)
			{
				UpdateKeyboardState();
			}

			if (IsMouseEnabled)
			{
				UpdateMouseState();
			}

			if (IsTouchPanelEnabled)
			{
				UpdateTouchPanelState();
			}
		}

		private void UpdateGamePadState()
		{
			var state = GamePad.GetState(PlayerIndex.One);

			// Check the state of currently pressed buttons
			for (var i = 0; i < pressedButtons.Count; i++)
			{
				var button = pressedButtons[i];

				// If it was released, remove it from the list and invoke event
				if (state.IsButtonUp(button))
				{
					pressedButtons.RemoveAt(i--);
					
					if(ButtonReleased != null)
					{
						ButtonReleased(this, button);
					}
				}
			}

			// Check the state of all buttons
			for (var i = (uint) 1; i <= 1073741824u; i <<= 1)
			{
				var button = (Buttons) i;

				// If there is a new press
				if (state.IsButtonDown(button) && !pressedButtons.Contains(button))
				{
					pressedButtons.Add(button);
					
					if (ButtonPressed != null)
					{
						ButtonPressed(this, button);
					}
				}
			}
		}

		private void UpdateKeyboardState()
		{
			var state = Keyboard.GetState();

			// Check the state of currently pressed keys
			for (var i = 0; i < pressedKeys.Count; i++)
			{
				var key = pressedKeys[i];

				// If it was released, remove it from the list
				if (state.IsKeyUp(key))
				{
					pressedKeys.RemoveAt(i--);

					if(KeyReleased != null)
					{
						KeyReleased(this, key);
					}
				}
			}

			// Check the state of all keys
			for (var i = 0; i <= (uint) Keys.OemClear; i++)
			{
				var key = (Keys) i;

				// If there is a new press
				if (state.IsKeyDown(key) && !pressedKeys.Contains(key))
				{
					pressedKeys.Add(key);

					if (KeyPressed != null)
						KeyPressed(this, key);
				}
			}
		}

		private void UpdateMouseState()
		{
			var state = Mouse.GetState();

			if (IsVirtualTouchEnabled)
			{
				// While the button is held the mouse is reported as Pressed every frame.
				// FixTouchContinuity turns these repeats into Moved.
				var touch = new TouchLocation(MouseId, state.LeftButton == ButtonState.Pressed ? TouchLocationState.Pressed : TouchLocationState.Released, new Vector2(state.X, state.Y));
				OnTouchEvent(touch);
			}
		}

		private void UpdateTouchPanelState()
		{
			var state = TouchPanel.GetState();

			// Pass all touches to the top event method
			for (var i = 0; i < state.Count; i++)
			{
				OnTouchEvent(state[i]);
			}
		}

		#region Public events
		/// <summary>
		/// Occurs when the touch panel is updated
		/// </summary>
		public event TouchEventHandler Touch;
		#endregion
	}
}
