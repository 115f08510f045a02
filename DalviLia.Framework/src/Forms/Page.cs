/*
 * A full-screen page that fades between hidden and shown over a fixed 350 ms and refuses any
 * layout other than a fixed full-content frame. Show and Hide set the Appearing or Disappearing
 * state. Update moves an elapsed counter up or down and settles the state at In or Out. The
 * StateChanged handler keeps Visible and Enabled true in every state but Out. Handlers on the
 * layout change events throw InvalidOperationException when AutoSize, alignment, origin, position,
 * rotation, scale or size leave their required values.
 */
#region Using Directives

using System;

using Microsoft.Xna.Framework;

#endregion

namespace DalviLia.Framework.Forms
{
    public class Page : Control
    {
        #region Private Fields

        private TimeSpan elapsed;

        private State state;

        #endregion

        #region Public Events

        public event EventHandler<EventArgs> StateChanged;

        #endregion

        #region Public Properties

        public static TimeSpan LoadingTime
        {
            get { return TimeSpan.FromMilliseconds(350); }
        }
        
        public State State
        {
            get { return state; }
            private set
            {
                if (State != value)
                {
                    state = value;
                    if (StateChanged != null) StateChanged(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Constructors

        public Page(ScreenManager screenManager) 
            : base(screenManager)
        {
            // Set before the StateChanged handler is attached, so Visible and Enabled are set by
            // hand below.
            State = State.Out;
            
            Visible = false;
            Enabled = false;

            StateChanged += StateChangedHandler;
            
            AutoSizeChanged += AutoSizeChangedHandler;
            HorizontalAlignmentChanged += HorizontalAlignmentChangedHandler;
            VerticalAlignmentChanged += VerticalAlignmentChangedHandler;
            OriginChanged += OriginChangedHandler;
            PositionChanged += PositionChangedHandler;
            RotationChanged += RotationChangedHandler;
            ScaleChanged += ScaleChangedHandler;
            SizeChanged += SizeChangedHandler;
        }

        #endregion

        #region Public Methods

        public override void Initialize()
        {
            base.Initialize();

            // Matches the size the SizeChanged handler requires; any other size throws.
            Size = ScreenManager.ContentResolution;
        }

        public void Show()
        {
            // Sets Appearing unconditionally; during Disappearing the counter turns round from
            // where it is, so a half-hidden page takes about half of LoadingTime to come back.
            State = State.Appearing;
        }

        public void Hide()
        {
            // Likewise counts down from the current elapsed value; from fully In, the page reaches
            // Out after 350 ms.
            State = State.Disappearing;
        }

        #endregion

        #region Private Methods

        private void StateChangedHandler(object sender, EventArgs e)
        {
            // Out is the only state that hides and disables the page, so it stays interactive
            // while appearing or disappearing.
            Visible = State != State.Out;
            Enabled = Visible;
        }

        private void ParentChangedHandler(object sender, EventArgs e)
        {
            if (Parent != null && !(Parent is Screen)) throw new InvalidOperationException();
        }

        private void AutoSizeChangedHandler(object sender, EventArgs e)
        {
            // Each of these handlers throws for any value but the fixed one: AutoSize on, Custom
            // alignment, zero origin, position and rotation, scale 1, and the content resolution
            // as size.
            if (!AutoSize) throw new InvalidOperationException();
        }

        private void HorizontalAlignmentChangedHandler(object sender, EventArgs e)
        {
            if (HorizontalAlignment != HorizontalAlignment.Custom) throw new InvalidOperationException();
        }

        private void VerticalAlignmentChangedHandler(object sender, EventArgs e)
        {
            if (VerticalAlignment != VerticalAlignment.Custom) throw new InvalidOperationException();
        }

        private void OriginChangedHandler(object sender, EventArgs e)
        {
            if (Origin != Vector2.Zero) throw new InvalidOperationException();
        }

        private void PositionChangedHandler(object sender, EventArgs e)
        {
            if (Position != Vector2.Zero) throw new InvalidOperationException();
        }

        private void RotationChangedHandler(object sender, EventArgs e)
        {
            if (Rotation != 0) throw new InvalidOperationException();
        }

        private void ScaleChangedHandler(object sender, EventArgs e)
        {
            if (Scale != 1) throw new InvalidOperationException();
        }

        private void SizeChangedHandler(object sender, EventArgs e)
        {
            if (Size != ScreenManager.ContentResolution) throw new InvalidOperationException();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (State == State.Appearing)
            {
                elapsed += gameTime.ElapsedGameTime;
                // The counter is clamped to LoadingTime, so a later Hide takes exactly the full
                // time to count down.
                if (elapsed > LoadingTime)
                {
                    elapsed = LoadingTime;
                    State = State.In;
                }
            }
            else if (State == State.Disappearing)
            {
                elapsed -= gameTime.ElapsedGameTime;
                // Clamped at zero, so the next Show takes the full LoadingTime.
                if (elapsed < TimeSpan.Zero)
                {
                    elapsed = TimeSpan.Zero;
                    State = State.Out;
                }
            }
        }

        #endregion
    }
}
