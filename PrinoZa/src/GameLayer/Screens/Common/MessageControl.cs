/*
 * Base for short text messages that run a fixed cycle: Appearing for 400 ms, In for 500 ms,
 * Disappearing for 100 ms, then Out, one second in all. Update adds up game time and moves to the
 * next state when a phase's time is reached. Each state change raises StateChanged, and the first
 * handler, added in the constructor, resets the elapsed time and disables and hides the control
 * only while it is Out. Subclasses read ElapsedTime and the two positions to animate each phase.
 */
#region Using Directives

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework.Extensions;
using DalviLia.Framework.Forms;

#endregion

namespace PrinoZa.GameLayer.Screens.Common
{
    public abstract class MessageControl : TextBox
    {
        public static readonly TimeSpan AnimationTime = TimeSpan.FromMilliseconds(400);

        public static readonly TimeSpan FadeTime = TimeSpan.FromMilliseconds(100);

        public static readonly TimeSpan WaitTime = TimeSpan.FromMilliseconds(500);

        private State state;

        protected TimeSpan ElapsedTime { get; private set; }

        protected Vector2 OffPosition { get; private set; }

        protected Vector2 OnPosition { get; private set; }

        public State State
        {
            get
            {
                return state;
            }
            private set
            {
                // Only a real change raises StateChanged, so calling Show while the message is
                // already appearing neither restarts the timer nor notifies listeners.
                if (state != value)
                {
                    state = value;

                    if (StateChanged != null)
                        StateChanged(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler StateChanged;

        #region Event Handlers
        private void MessageControl_StateChanged(Object sender, EventArgs e)
        {
            // ElapsedTime counts only time spent in the current state. Update leaves a state once
            // its phase length is reached, so the subclasses' ratios stay below 1.
            ElapsedTime = TimeSpan.Zero;
            Enabled = State != State.Out;
            Visible = State != State.Out;
        }
        #endregion

        #region Visibility
        protected void Show()
        {
            State = State.Appearing;
        }

        public void Hide()
        {
            // Goes straight to Out and skips the fade.
            State = State.Out;
        }
        #endregion
        #region Constructors
        protected MessageControl(ScreenManager screenManager) : base (screenManager)
        {
            HorizontalAlignment = global::DalviLia.Framework.Forms.HorizontalAlignment.Center;
            VerticalAlignment = global::DalviLia.Framework.Forms.VerticalAlignment.Center;
            StateChanged += MessageControl_StateChanged;
        }
        #endregion

        #region Loading
        public override void Initialize()
        {
            base.Initialize();

            // The positions are written for an 800-wide layout and then scaled. On a 480-wide
            // content area the factor is 0.6, so the message slides from (240, -18) to (240, 33).
            Single scaleFactor = ScreenManager.ContentResolution.Width / 800f;

            OffPosition = new Vector2(400, -30) * scaleFactor;
            OnPosition = new Vector2(400, 55) * scaleFactor;
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            Font = Game.Content.Load<SpriteFont>("Fonts/Large");
        }
        #endregion

        #region Update
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            //only do this if we're visible
            if (State != State.Out)
                ElapsedTime += gameTime.ElapsedGameTime;

            //animating in
            if (State == State.Appearing && ElapsedTime >= AnimationTime)
            {
                // The else-if chain allows only one transition per frame, and any time past the
                // threshold is dropped when the handler resets ElapsedTime.
                State = State.In;
            }
            //animating, but with the wait
            else if (State == State.In && ElapsedTime >= WaitTime)
            {
                State = State.Disappearing;
            }
            //fading out
            else if (State == State.Disappearing && ElapsedTime >= FadeTime)
            {
                State = State.Out;
            }
        }
        #endregion
    }
}
