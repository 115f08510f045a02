/*
 * Routes touch and gesture input to a control's events. Only touch ids present in Selections are
 * handled. Positions are mapped from screen space into the control's local space through the
 * inverse of the global matrix recorded during the last draw, and then the event matching the
 * touch state or gesture type is raised. Draggable and Tappable report whether handlers for the
 * relevant events are attached.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using DalviLia.Framework.Input;
using DalviLia.Framework.Input.Touch;

namespace DalviLia.Framework.Forms
{
	partial class Control
	{
		public SelectionCollection Selections { get; private set; }
        public InputManager InputManager { get { return this.ScreenManager.InputManager; } }
		private bool multitouch;
		public bool Multitouch
		{
			get { return multitouch; }
			set
			{
				if (multitouch != value)
				{
					multitouch = value;
                    if (MultitouchChanged != null) MultitouchChanged(this, EventArgs.Empty);
				}
			}
		}
        public event EventHandler MultitouchChanged;
        private bool selectable;
		public bool Selectable
		{
			get { return selectable; }
			set
			{
				if (selectable != value)
				{
					selectable = value;
                    if (SelectableChanged != null) SelectableChanged(this, EventArgs.Empty);
				}
			}
		}
        public event EventHandler SelectableChanged;

		public virtual bool Draggable
		{
			// True as soon as any FreeDrag or Flick handler is attached; subclasses may override
			// this.
			get { return FreeDrag != null || Flick != null; }
		}

		public virtual bool Tappable
		{
			get { return Selected != null || Deselected != null || Tap != null || DoubleTap != null || Hold != null; }
		}

        public event SelectionEventHandler Selected;
        public event SelectionEventHandler Deselected;

		public event TouchEventHandler Pressed;
		public event TouchEventHandler Moved;
		public event TouchEventHandler Released;

		public event GestureEventHandler FreeDrag;
		public event GestureEventHandler Flick;

		public event GestureEventHandler Tap;
		public event GestureEventHandler DoubleTap;
		public event GestureEventHandler Hold;

		internal void Select(int id)
		{
			// A further selection is accepted only when Multitouch is on; with it off, a control
			// that already holds a touch ignores new ones.
			if (Selections.Count == 0 || Multitouch)
                Selected(this, new SelectionEventArgs(id));
		}

		internal void Deselect(int id)
		{
			// Only an id the control currently holds produces Deselected.
			if (Selections.Contains(id))
				Deselected(this, new SelectionEventArgs(id));
		}

		internal void RaiseTouchEvent(TouchEventArgs e)
		{
			// Ids this control has not selected are ignored, so a control sees only the touches it
			// owns.
			if (!Selections.Contains(e.Id)) return;

			TouchLocation source;
			e.Touch.TryGetPreviousLocation(out source);
			Matrix inverseGlobalTransform = Matrix.Invert(globalTransform);
			// The previous position is mapped too, unless TryGetPreviousLocation found none (state
			// Invalid), in which case Zero is used.
			TouchLocation destination = new TouchLocation(e.Id, e.Touch.State, Vector2.Transform(e.Touch.Position, inverseGlobalTransform), source.State, source.State == TouchLocationState.Invalid ? Vector2.Zero : Vector2.Transform(source.Position, inverseGlobalTransform));
			e = TouchEventArgs.New(e.Id, destination);

			switch (e.Touch.State)
			{
				case TouchLocationState.Pressed:
					if (Pressed != null) Pressed(this, e);
					break;
				case TouchLocationState.Moved:
					if (Moved != null) Moved(this, e);
					break;
				case TouchLocationState.Released:
					if (Released != null) Released(this, e);
					break;
			}
		}

		internal void RaiseGestureEvent(GestureEventArgs e)
		{
			if (!Selections.Contains(e.Id)) return;

			Matrix inverseGlobalTransform = Matrix.Invert(globalTransform);
			Vector2 position = Vector2.Transform(e.Gesture.Position, inverseGlobalTransform);
			// The delta is not transformed on its own, because the inverse matrix includes
			// translation; both endpoints are mapped and then subtracted. Example: if the inverse
			// maps p to (p - (100,0)) / 2, position (140,20) with delta (10,0) gives local
			// position (20,10), the previous point (130,20) maps to (15,10), and the local delta
			// is (5,0). Second-finger values are zeroed.
			GestureSample gesture = new GestureSample(e.Gesture.GestureType, e.Gesture.Timestamp, position, Vector2.Zero, position - Vector2.Transform(e.Gesture.Position - e.Gesture.Delta, inverseGlobalTransform), Vector2.Zero);
			e = GestureEventArgs.New(e.Id, gesture);

			switch (e.Gesture.GestureType)
			{
				case GestureType.FreeDrag:
					if (FreeDrag != null) FreeDrag(this, e);
					break;
				case GestureType.Flick:
					if (Flick != null) Flick(this, e);
					break;
				case GestureType.Tap:
					if (Tap != null) Tap(this, e);
					break;
				case GestureType.DoubleTap:
					if (DoubleTap != null) DoubleTap(this, e);
					break;
				case GestureType.Hold:
					if (Hold != null) Hold(this, e);
					break;
			}
		}
	}
}
