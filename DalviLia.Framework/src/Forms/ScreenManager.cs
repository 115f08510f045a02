using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using DalviLia.Framework.Audio;
using DalviLia.Framework.Devices;
using DalviLia.Framework.Input;
using DalviLia.Framework.Input.Touch;
using DalviLia.Framework.Threading;

namespace DalviLia.Framework.Forms
{
	/// <summary>
	/// The <see cref="ScreenManager"/> provides services for the management and hierarchy of
	/// <see cref="Screen"/> and <see cref="Overlay"/> instances.
	/// </summary>
	/// <remarks>The <see cref="ScreenManager"/> is also the primary control manager.
	/// Layering, upscaling and touch-input dispatching is managed here.</remarks>
	public sealed class ScreenManager : DrawableGameComponent
	{
		/// <summary>
		/// Provides the current information about the state of input devices supported.
		/// </summary>
		/// <value>Supports touch and motion-sensing devices.</value>
		public InputManager InputManager { get; private set; }
		
		/// <summary>
		/// Provides media content services such as sound effects and music playback.
		/// </summary>
		/// <value>Handles an <see cref="AudioEngine"/>, <see cref="WaveBank"/>,
		/// <see cref="SoundBank"/> and <see cref="MediaPlayer"/>, which are
		/// asynchronously handled.</value>
		public SoundManager SoundManager { get; private set; }
		
		/// <summary>
		/// Provides current information about the state of the device hardware.
		/// </summary>
		/// <value>Access to a <see cref="Battery"/> and <see cref="Cellular"/>,
		/// which already provides services for reachability <see cref="Network"/>s and
		/// advance <see cref="Gps"/> information, which include wifi <see cref="Network"/>s
		/// and accompanying methods.</value>
		public DeviceManager DeviceManager { get; private set; }
		
		/// <summary>
		/// Provides services for content threading which perform tasks over several cycles
		/// and return to the main thread upon completion.
		/// </summary>
		/// <value>Handles main thread dispatching.</value>
		/// <remarks>This is the same <see cref="Dispatcher"/> instance which is in control of
		/// the <see cref="InputManager"/>.</remarks>
		public Dispatcher Dispatcher { get; private set; }
		
		/// <summary>
		/// Provides a wrapper for multiple render statements to the <see cref="GraphicsDevice"/>.
		/// </summary>
		/// <value>Handles <see cref="GraphicsDevice"/> sprite-related calls.</value>
		public SpriteBatch SpriteBatch { get; private set; }
		
		/// <summary>
		/// Gets a timer which can generate <see cref="TimerExpiredEventArgs"/>.
		/// </summary>
		/// <value>Broadcasts signals after a specified period of running time,
		/// which can be stopped and recycled indefinitely while recorded,
		/// catching-up any skipped events.</value>
		public Timer Timer { get; private set; }
		
		public Toast Toast { get; private set; }
		
		private bool initialized;
		private float scale;

		public event EventHandler InitializedChanged;
		public event EventHandler ScaleChanged;
		public event EventHandler ResolutionChanged;

		public bool Initialized
		{
			get
			{
				return this.initialized;
			}
			private set
			{
				// Listeners are notified only on a real change.
				if (this.Initialized != value)
				{
					this.initialized = value;
					if (InitializedChanged != null)
					{
						InitializedChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Gets the current upscale factor from the content resolution to
		/// an actual display's specifications.
		/// </summary>
		/// <value>The content resolution of the game.</value>
		public float Scale
		{
			get
			{
				return scale;
			}
			private set
			{
				if (Scale != value)
				{
					scale = value;
					if (ScaleChanged != null)
					{
						ScaleChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Gets the maximum pixel render space for the top-most <see cref="Layer"/>
		/// instances.
		/// </summary>
		/// <value>The current pixel resolution of the game.</value>
		/// <remarks>The resolution is represented as a size, formatted as
		/// width (x) and height (y) in pixels.</remarks>
		public Size Resolution
		{
			get
			{
				return resolution;
			}
			private set
			{
				if (Resolution != value)
				{
					resolution = value;
					if (ResolutionChanged != null)
					{
						ResolutionChanged(this, EventArgs.Empty);
					}
				}
			}
		}
		
		/// <summary>
		/// The horizontal alignment of areas between content bounds and the display.
		/// </summary>
		/// <value>Defines the stretching and translation to <see cref="Center"/> content
		/// and aspect-ratio letter-boxing for various display orientations.</value>
		public HorizontalAlignment HorizontalAlignment { get; set; }
		
		/// <summary>
		/// The vertical alignment of areas between content bounds and the display.
		/// </summary>
		/// <value>Defines the stretching and translation to <see cref="Middle"/> content
		/// and aspect-ratio letter-boxing for various display orientations.</value>
		public VerticalAlignment VerticalAlignment { get; set; }
		
		/// <summary>
		/// Gets the original resolution in which this <see cref="Screen"/> is
		/// designed for.
		/// </summary>
		/// <value>The content, or default resolution of the game.</value>
		public Size ContentResolution { get; private set; }
		
		/// <summary>
		/// The top-most <see cref="Layer"/> object.
		/// </summary>
		/// <value>Overlays of <see cref="Screen"/>s, such as controls, dialogs and prompts.</value>
		public Layer OverlayLayer { get; private set; }
		
		public LoadingScreen LoadingScreen { get; private set; }
		
		/// <summary>
		/// The main <see cref="Layer"/> object.
		/// </summary>
		/// <value>Containers of <see cref="Layer"/>s and <see cref="Screen"/>s. These can
		/// be stacked to create inner- <see cref="Layer"/> and <see cref="Screen"/>
		/// combinations.</value>
		public Layer Layer { get; private set; }
		private Size resolution = Size.Empty;
		
		/// <summary>
		/// Gets the screen orientation offset relative to an origin of landscape left.
		/// </summary>
		/// <value>The current refresh <see cref="Screen"/> offset.</value>
		/// <remarks>An offset of 2 (landscape right) occurs when a <see cref="Device"/>
		/// has been flipped upside-down.
		/// If our offset has increased or decreased by 4 (portrait up),
		/// for instance, then we will have switched between stacked
		/// and landscape mode since the origin's orientation.</remarks>
		public int OrientationDifference { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="ScreenManager"/> class.
		/// </summary>
		/// <param name="inputManager">Manages input for mouse and touch controls.</param>
		/// <param name="soundManager">Synchronizes and controls access to sound effects and music playback.</param>
		/// <param name="contentResolution">The resolution in which this instance will be designed to work in.</param>
		public ScreenManager(InputManager inputManager, SoundManager soundManager, Size contentResolution) : base(inputManager.Game)
		{
			// This static reference points to the most recently constructed manager, which UI
			// elements use.
			UIElement.screenManager = this;
			
			this.InputManager = inputManager;
			this.SoundManager = soundManager;
			this.DeviceManager = new DeviceManager(this.Game);
			this.Dispatcher = inputManager.Dispatcher;
			this.ContentResolution = contentResolution;
			
			this.HorizontalAlignment = HorizontalAlignment.Center;
			this.VerticalAlignment = VerticalAlignment.Center;
			
			this.Timer = new Timer();
			
			this.Toast = new Toast(this);
			this.OverlayLayer = new Layer(this, true);
			// The toast lives on its own overlay inside OverlayLayer, which sits above every
			// screen in the main Layer.
			new Overlay(OverlayLayer) { Controls = { this.Toast } }.Navigate();
			this.Layer = new Layer(this, true);
			
			// The loading screen gets its own child layer of the main Layer and is navigated at
			// once.
			this.LoadingScreen = new LoadingScreen(new Layer(this.Layer, true));
			this.LoadingScreen.Navigate(); // Remain on top of the current stack at all times.

			this.Game.Window.ClientSizeChanged += this.RefreshResolution;
			this.Game.Window.OrientationChanged += this.RefreshResolution;
			
			this.InputManager.ButtonPressed += this.InputManager_ButtonPressed;
			this.InputManager.KeyPressed += this.InputManager_KeyPressed;
			this.InputManager.Touch += TouchDispatchHandler;
			this.InputManager.GestureListener.Gesture += GestureDispatchHandler;
		}
		
		private void RefreshResolution(object sender, EventArgs e)
		{
			RefreshResolution();
		}
		
		private void RefreshResolution()
		{
			Size resolution;
			// No viewport exists before LoadContent. LoadContent calls this again once the device
			// is ready.
			if (this.GraphicsDevice == null)
			{
				return;
			}

			resolution = new Size(this.GraphicsDevice.Viewport.Width, this.GraphicsDevice.Viewport.Height);
			if (this.OrientationDifference % 2 != 0)
			{
				// With an odd orientation offset the axes are swapped, so the display height is
				// matched to the content width.
				this.Scale = resolution.Height / (float)this.ContentResolution.Width;
				this.Resolution = new Size((int)Math.Round(resolution.Height / this.Scale), (int)Math.Round(resolution.Width / this.Scale));
			}
			else
			{
				// Scale always fits the content width, and the other axis follows the display's
				// aspect. A 1280x720 viewport with a content width of 640 gives Scale 2 and
				// Resolution 640x360.
				this.Scale = resolution.Width / (float)this.ContentResolution.Width;
				this.Resolution = new Size((int)Math.Round(resolution.Width / this.Scale), (int)Math.Round(resolution.Height / this.Scale));
			}
		}
		
		public override void Initialize()
		{
			base.Initialize();
			this.OverlayLayer.Initialize();
			this.Layer.Initialize();
			this.Initialized = true;
		}
		
		/// <summary>
		/// Loads content required by <see cref="Screen"/>s.
		/// </summary>
		protected override void LoadContent()
		{
			base.LoadContent();
			this.SpriteBatch = new SpriteBatch(this.GraphicsDevice);
			this.RefreshResolution();
		}
		
		private Screen GetTopSelectableScreen(Layer layer)
		{
			// A selectable layer stacked above, or a hidden layer, blocks every screen below it
			// from keys and buttons.
			if ((layer.Next != null && layer.Next.Selectable) || !layer.Visible)
			{
				return null;
			}
			
			// Child layers are searched from last to first, so the most recently added one wins.
			for (int i = layer.Layers.Count - 1; i >= 0; i--)
			{
				Screen s = this.GetTopSelectableScreen(layer.Layers[i]);
				if (s != null)
				{
					return s;
				}
			}
			
			if (layer.Current != null && layer.Current.Selectable)
			{
				return layer.Current;
			}
			
			return null;
		}
		
		private void InputManager_ButtonPressed(object sender, Buttons button)
		{
			Screen s = GetTopSelectableScreen(this.Layer);
			if (s != null)
			{
				s.RaiseButtonPressedEvent(button);
			}
		}
		
		private void InputManager_KeyPressed(object sender, Keys key)
		{
			Screen s = GetTopSelectableScreen(this.Layer);
			if (s != null)
			{
				s.RaiseKeyPressedEvent(key);
			}
		}
		
		public void RaiseBackPressed()
		{
			Screen s = GetTopSelectableScreen(this.Layer);
			if (s != null)
			{
				s.RaiseBackPressedEvent();
			}
		}
		
		/// <summary>
		/// Selects a <see cref="Control"/> instance.
		/// </summary>
		/// <param name="id">The consumable identifier used for gestures and tappable
		/// event routing.</param>
		/// <param name="tap">The <see cref="Control"/> instance manages touch-specific
		/// events.</param>
		/// <param name="drag">The <see cref="Control"/> instance manages touch-specific
		/// gesture events.</param>
		/// <remarks>For more on <see cref="Control.Gesture"/> events call initially before
		/// a drag is consumed, and invoke the <see cref="Control.Flick"/>,
		/// <see cref="Control.Drop"/> or <see cref="Control.FreeDrag"/> events
		/// after this identifier is released. For <see cref="Control.Touch"/> event details,
		/// see <see cref="Control.RaiseTouchEvent"/>.</remarks>
		/// <seealso cref="Screen.Select(int, Control)"/>
		public void Select(int id, Control tap, Control drag)
		{
			// Any earlier entry for this id is cleared first, so Dictionary.Add cannot throw on a
			// reused touch id.
			this.Deselect(id);

			// Both maps always get an entry, even a null one, so an id is either in both or in
			// neither. Dispatch and Deselect depend on this pairing.
			this.taps.Add(id, tap);
			this.drags.Add(id, drag);

			if (tap != null)
			{
				tap.Select(id);
			}
			if (drag != null)
			{
				drag.Select(id);
			}
		}
		
		/// <summary>
		/// Selects one <see cref="Control"/> for both touch and gesture events of this id, as a
		/// press on a control that can drag itself does.
		/// </summary>
		public void Select(int id, Control control)
		{
			this.Select(id, control, null);
		}
		
		/// <summary>
		/// Deselect the specified gesture.
		/// </summary>
		/// <param name="id">The consumable identifier used for gestures and tappable
		/// event routing.</param>
		/// <remarks>For more on <see cref="Control.Gesture"/> events call initially before
		/// a drag is consumed, and invoke the <see cref="Control.Flick"/>,
		/// <see cref="Control.Drop"/> or <see cref="Control.FreeDrag"/> events
		/// after this identifier is released. For <see cref="Control.Touch"/> event details,
		/// see <see cref="Control.RaiseTouchEvent"/>.</remarks>
		/// <seealso cref="Screen.Deselect(int)"/>
		public void Deselect(int id)
		{
			Control c1, c2;
			if (this.taps.TryGetValue(id, out c1) && this.drags.TryGetValue(id, out c2))
			{
				this.taps.Remove(id);
				this.drags.Remove(id);
				
				if (c1 != null)
				{
					c1.Deselect(id);
				}
				if (c2 != null)
				{
					c2.Deselect(id);
				}
			}
		}

		/// <summary>
		/// Deselects all <see cref="Select"/>ed events from the <see cref="ScreenManager"/>.
		/// </summary>
		/// <seealso cref="ScreenManager.Deselect(int)"/>
		public void Deselect()
		{
			// The keys are copied because Deselect(int) removes from taps while this loops.
			foreach (int i in new List<int>(this.taps.Keys))
			{
				this.Deselect(i);
			}
		}

		/// <summary>
		/// Gets the top-most selectable <see cref="Control"/> at our absolute <paramref name="position"/> in any
		/// environmental conditions; visible, hidden, enabled, disabled, but must have a color
		/// with nonzero opacity.
		/// </summary>
		/// <returns>The selected <see cref="Control"/>, guaranteed to be touchable with an alpha value greater than zero;
		/// otherwise, <c>null</c>.</returns>
		/// <param name="position">The absolute position our sprite's bounds is tested against.</param>
		/// <param name="tappable">If set to <c>true</c>, the top-most <see cref="Control"/> object's area testing is
		/// limited to <see cref="Control.Tappable"/> controls; otherwise, <see cref="Control.Draggable"/>.</param>
		private Control GetSelected(Vector2 position, bool tappable)
		{
			Control c;
			
			// The OverlayLayer will be the topmost layer, and is designed specifically to enable non-modal
			// Overlays. If the OverlayLayer object is visible, and has a foremost element, that element is
			// our Current Screen and holds final jurisidiction of active selections until it is de-navigated.
			if (this.OverlayLayer.Current != null && this.OverlayLayer.Next == null)
			{
				c = this.GetSelected(position, tappable, this.OverlayLayer.Current);
				if (c != null)
				{
					return c;
				}
			}
			
			// Otherwise, the OverlayLayer does not yet contain a Current element or is a direct parent to our
			// Screen hierarchy. Let our main Layer attempt to resolve the top-most object by testing hit points.
			this.TryGetSelected(position, tappable, this.Layer, out c);
			return c;
		}
		
		/// <summary>
		/// Determines the top-most selectable control in a hierarchial stack of
		/// <see cref="Layer"/>s, relative to our main <see cref="ScreenManager.Layer"/>.
		/// </summary>
		/// <returns>true, if the layer or one of its ancestors have the foremost ownership
		/// of an active <see cref="Selection"/> operation, or <see cref="Layer.Current"/> is a
		/// selectable <see cref="Screen"/> and the absolute <paramref name="position"/> intersects
		/// its <see cref="Control"/> bounds with a nonzero opacity; otherwise, false.</returns>
		/// <param name="position">The absolute position our sprite's bounds is tested against.</param>
		/// <param name="tappable">If set to <c>true</c>, the top-most <see cref="Control"/> object's area testing is
		/// limited to <see cref="Control.Tappable"/> controls; otherwise, <see cref="Control.Draggable"/>.</param>
		/// <param name="layer">Provides us a layer hierarchy containing all visible <see cref="Layer"/>s, their
		/// visible or enabled <see cref="Control"/>s and a <see cref="Layer.Current"/> instance which can
		/// potentially terminate our visual tree.</param>
		/// <param name="control">The selected <see cref="Control"/>, guaranteed to be touchable with an alpha value greater than zero;
		/// otherwise, <c>null</c>.</param>
		private bool TryGetSelected(Vector2 position, bool tappable, Layer layer, out Control control)
		{
			Control c;

			if (layer == null)
			{
				throw new ArgumentNullException("layer");
			}
			
			control = null;
			
			// If the next layer's foremost Current element has jurisdiction of the current top-most
			// Selectable element in our visual hierarchy, then we claim ownership, inherit our current
			// screen or control as the foremost element in our parent's visual hierarchy, and terminate.
			if (layer.Next != null && layer.Next.Selectable)
			{
				return true;
			}
			
			// Otherwise, if we are null, or a hidden layer, we return false. Do not allow Selections to traverse
			// beyond the bounds of the hidden pages. The "Overlay" in the accepted lexicon defininition is such
			// that when a Layer is no longer visible, the actions are never dispatched regardless of completion.
			if (!layer.Visible)
			{
				return false;
			}
			
			// Otherwise, the next layer is either absent or a non-selectable hierarchy. We assign the child layer
			// stack as the active selection if and only if a child of the current layer returns true for
			// TryGetSelected(...) and claims ownership over the top-most stack of Layers which resolve
			// the final Screen (or "Page"). We pass this selection object forward, flatten our hierarchy,
			// lock our attempt to return true, and terminate.
			c = null;
			// Children are tested from last to first so the visually topmost layer claims the
			// touch first.
			for (int i = layer.Layers.Count - 1; i >= 0 && c == null; i--)
			{
				if (TryGetSelected(position, tappable, layer.Layers[i], out c))
				{
					control = c;
					return true;
				}
			}
			
			// If we did not find an owner, let our own Layer's Current control resolves the final selection.
			// We terminate after we have noted that we may still termainate our visual hierarchy search,
			// reguardless if we selected nothing or something, by setting control to the request-time
			// object (or null next stack) of GetSelected() for our Current control element.
			if (layer.Current != null && layer.Next == null)
			{
				control = this.GetSelected(position, tappable, layer.Current);
				
				// A selectable Current screen claims ownership even when no control was hit.
				return control != null || layer.Current.Selectable;
			}
			
			return false;
		}
		
		/// <summary>
		/// Determines the top-most Selectable control in a hierarchial stack of
		/// <see cref="Control"/>s.
		/// </summary>
		/// <returns><c>null</c>, if <see cref="Control.Visible"/> is false,
		/// <see cref="Control.Enabled"/> is false,
		/// or the <see cref="Control.Color"/> is transparent; otherwise,
		/// that control, or a child of that stack which resolves the absolute
		/// <paramref name="position"/> and intersects the stack's <see cref="Control"/> bounded
		/// region that can be selected.</returns>
		/// <param name="position">The absolute position our sprite's bounds is tested against.</param>
		/// <param name="tappable">If set to <c>true</c>, the top-most <see cref="Control"/> object's area testing is
		/// limited to <see cref="Control.Tappable"/> controls; otherwise, <see cref="Control.Draggable"/>.</param>
		/// <param name="control">The control to test.</param>
		private Control GetSelected(Vector2 position, bool tappable, Control control)
		{
			Control c;
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}
			
			// A hidden, disabled or fully transparent control blocks its whole subtree.
			if (!control.Visible || !control.Enabled || control.Color == Color.Transparent)
			{
				return null;
			}
			
			c = null;
			// Children are searched in reverse, so controls added later, which draw on top, are
			// hit first.
			for (int i = control.Controls.innerList.Count - 1; i >= 0 && c == null; i--)
			{
				c = GetSelected(position, tappable, control.Controls.innerList[i]);
			}
			
			// A child takes precedence; otherwise the control itself is selected when it is
			// Selectable, Tappable or Draggable as requested, and contains the position.
			if ((c == null) && control.Selectable && (tappable ? control.Tappable : control.Draggable) && control.InBoundsAtPoint(position))
			{
				c = control;
			}
			
			return c;
		}
		
		private void TouchDispatchHandler(object sender, TouchEventArgs e)
		{
			Control tap, drag;
			TouchLocation loc = e.Touch;
			if (loc.State == TouchLocationState.Pressed)
			{
				tap = this.GetSelected(e.Touch.Position, true);
				// A separate drag target is looked up only when the tap target cannot drag itself,
				// so one control never gets the same event twice.
				drag = (tap == null || !tap.Draggable) ? this.GetSelected(e.Touch.Position, false) : null;
				this.Select(e.Id, tap, drag);
			}
			
			// Every touch phase after the press reaches the controls chosen at press time, even
			// once the finger leaves their bounds.
			if (this.taps.TryGetValue(e.Id, out tap) && this.drags.TryGetValue(e.Id, out drag))
			{
				if (tap != null)
				{
					tap.RaiseTouchEvent(e);
				}

				if (drag != null)
				{
					drag.RaiseTouchEvent(e);
				}
			}
			
			// Deselect runs after dispatch, so controls still receive the released touch before
			// losing selection.
			if (e.Touch.State == TouchLocationState.Released)
			{
				this.Deselect(e.Id);
			}
		}
		
		private void GestureDispatchHandler(object sender, GestureEventArgs e)
		{
			Control tap, drag;
			// Gestures go only to ids that still have a selection, so gestures for released
			// fingers are dropped.
			if (this.taps.TryGetValue(e.Id, out tap) && this.drags.TryGetValue(e.Id, out drag))
			{
				if (tap != null)
				{
					tap.RaiseGestureEvent(e);
				}

				if (drag != null)
				{
					drag.RaiseGestureEvent(e);
				}
			}
		}
		
		private Dictionary<int, Control> taps = new Dictionary<int, Control>();
		private Dictionary<int, Control> drags = new Dictionary<int, Control>();

		/// <summary>
		/// Update this Game component.
		/// </summary>
		/// <param name="gameTime">The current game time.</param>
		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			this.Timer.Update(gameTime);
			// The overlay updates after the main layers and draws after them, so it always appears
			// on top.
			this.Layer.Update(gameTime);
			this.OverlayLayer.Update(gameTime);
		}

		/// <summary>
		/// Draws this drawable Game component.
		/// </summary>
		/// <remarks>Controls handle their own SpriteBatch logic during the draw cycle.</remarks>
		/// <param name="gameTime">The current game time.</param>
		public override void Draw(GameTime gameTime)
		{
			base.Draw(gameTime);
			
			this.GraphicsDevice.Clear(Color.Black);
			this.Layer.Draw(gameTime);
			this.OverlayLayer.Draw(gameTime);
		}

		/// <summary>
		/// Generates a fresh render of the screen, irrespective of time delta.
		/// </summary>
		public void Render()
		{
			// Only the main Layer is redrawn here; overlays are left out.
			this.GraphicsDevice.Clear(Color.Black);
			this.Layer.Render();
		}
		
		private static int GetAngle(DisplayOrientation source)
		{
			switch (source)
			{
				case DisplayOrientation.LandscapeRight:
					return 0;
				case DisplayOrientation.Portrait:
					return 1;
				case DisplayOrientation.LandscapeLeft:
					return 2;
				default:
					return 0;
			}
		}
	}
}
