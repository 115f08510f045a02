/*
 * Base for screens. Each screen registers with its layer when built, takes the manager's
 * resolution as its size, and turns the Back button or the Escape key into a BackPressed event
 * that clears selection. The navigation methods pass requests to the owning Layer, which calls the
 * four virtual hooks during transitions. Overlay is a screen that is not multitouch, selectable or
 * draggable, and builds its own pair of animations.
 */
using System;
using Microsoft.Xna.Framework;
using DalviLia.Framework.Input;

namespace DalviLia.Framework.Forms
{
    public abstract class Screen : Control
    {
        public Screen(Layer layer) : base(layer.ScreenManager)
        {
            Layer = layer;
            Layer.Add(this);

            Multitouch = true;
            Selectable = true;

            // The size follows the resolution once initialization happens and on every later
            // change, but never before initialization.
            InitializedChanged += (sender, e) =>
            {
                OnResolutionChanged();
            };
            
            ScreenManager.ResolutionChanged += (sender, e) =>
            {
                if (Initialized)
                {
                    OnResolutionChanged();
                }
            };

            BackPressed += (sender, e) =>
            {
                ScreenManager.Deselect();
            };
        }

        /// <summary>
        /// Layer shows NormalAnimation when this screen is navigated to, and hides this screen with
        /// BackstackAnimation when it is pushed, or shows it with that animation when it returns
        /// from the backstack. Both must be set before the screen takes part in navigation.
        /// </summary>
        public ScreenAnimation NormalAnimation { get; set; }
        public ScreenAnimation BackstackAnimation { get; set; }

        public Layer Layer { get; private set; }

        public override bool Draggable
        {
            get { return true; }
        }

        public virtual void OnNavigatedTo()
        {
        }

        public virtual void OnNavigatedFrom()
        {
        }

        public virtual void OnNavigatingTo()
        {
        }

        public virtual void OnNavigatingFrom()
        {
        }

        protected virtual void OnResolutionChanged()
        {
            Size = ScreenManager.Resolution;
        }

        #region Input
        
        public event ButtonPressEventHandler ButtonPressed;
        public event KeyPressEventHandler KeyPressed;
        public event EventHandler BackPressed;
        
        internal void RaiseButtonPressedEvent(Microsoft.Xna.Framework.Input.Buttons button)
        {
            // The Back button raises BackPressed first and then ButtonPressed, so both handlers
            // see the press.
            if (button == Microsoft.Xna.Framework.Input.Buttons.Back)
            {
                BackPressed?.Invoke(this, EventArgs.Empty);
            }

            ButtonPressed?.Invoke(this, button);
        }
        
        internal void RaiseKeyPressedEvent(Microsoft.Xna.Framework.Input.Keys key)
        {
            // Escape is treated the same as the Back button, followed by the normal KeyPressed
            // event.
            if (key == Microsoft.Xna.Framework.Input.Keys.Escape)
            {
                BackPressed?.Invoke(this, EventArgs.Empty);
            }

            KeyPressed?.Invoke(this, key);
        }
        
        internal void RaiseBackPressedEvent()
        {
            BackPressed?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Navigation

        public void Navigate()
        {
            Layer.Navigate(this);
        }

        public void NavigatePrevious()
        {
            // Layer.NavigatePrevious acts on whichever screen is current, so the call only goes
            // through when this screen is current or incoming.
            if (Layer.Current == this || Layer.Next == this)
            {
                Layer.NavigatePrevious();
            }
        }

        public void PushToStack()
        {
            // A screen that is current or incoming is never pushed, so the backstack holds only
            // screens that are not being shown.
            if (Layer.Current != this && Layer.Next != this)
            {
                Layer.PushToStack(this);
            }
        }

        #endregion
    }

    public class Overlay : Screen
    {
        public Overlay(Layer layer) : base(layer)
        {
            Multitouch = false;
            Selectable = false;

            // Overlay supplies both animations itself, so it can be navigated without a subclass
            // setting them.
            NormalAnimation = new ScreenAnimation(this, false);
            BackstackAnimation = new ScreenAnimation(this, true);
        }

        public override bool Draggable
        {
            get { return false; }
        }
    }
}
