/*
 * Slides a picture box between OutPosition and InPosition through the states Out, Appearing, In
 * and Disappearing. Show and Hide start a move. Update advances Interpolation by the elapsed share
 * of Time and eases Position along a Hermite curve. The StateChanged handler sets visibility and
 * snaps Interpolation when a move ends.
 */
#region Using Directives

using System;

using Microsoft.Xna.Framework;

#endregion

namespace DalviLia.Framework.Forms
{
    [Obsolete("Use MovingBehavior instead.")]
    public class MovingForm : PictureBox
    {
        #region Public Properties

        public float Interpolation { get; private set; }
       
        public Vector2 InPosition { get; protected set; }
       
        public Vector2 OutPosition { get; protected set; }
        
        /// <summary>
        /// Raises StateChanged only when the value differs; setting In or Out directly jumps to
        /// that end through the handler.
        /// </summary>
        public State State
        {
            get { return state; }
            set
            {
                if (State != value)
                {
                    state = value;
                    if (StateChanged != null) StateChanged(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Protected Properties

        protected TimeSpan Time { get; set; }

        #endregion

        #region Events

        public event EventHandler<EventArgs> StateChanged;

        #endregion

        #region Private Fields

        private State state;

        #endregion

        #region Constructors

        public MovingForm(ScreenManager screenManager)
            : base(screenManager)
        {
            Visible = false;

            Time = TimeSpan.FromSeconds(1);

            StateChanged += StateChangedHandler;
        }

        #endregion

        #region Public Methods

        public override void Initialize()
        {
            base.Initialize();

            // Places the form at its end position; an Appearing or Disappearing form is placed by
            // the next Update.
            if (State == State.In) Position = InPosition;
            else if (State == State.Out) Position = OutPosition;
        }

        public void Show()
        {
            // Show while Disappearing reverses from the current Interpolation instead of
            // restarting.
            if (State == State.Out || State == State.Disappearing) State = State.Appearing;
        }

        public void Hide()
        {
            if (State == State.In || State == State.Appearing) State = State.Disappearing;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Share of Time that this frame covers; with Time at one second, a 16 ms frame adds
            // 0.016.
            var t = gameTime.ElapsedGameTime.Ticks / (float)Time.Ticks;
            switch (State)
            {
                case State.Appearing: 
                    Interpolation = MathHelper.Clamp(Interpolation + t, 0, 1);
                    if (Interpolation == 1) State = State.In;
                    break;
                case State.Disappearing: 
                    Interpolation = MathHelper.Clamp(Interpolation - t, 0, 1);
                    if (Interpolation == 0) State = State.Out;
                    break;
            }
            
            // Smoothstep easing, 3x² - 2x³, so motion starts and ends slowly and 0.5 maps to 0.5.
            // Position is rewritten every frame, so move the form through InPosition and
            // OutPosition instead.
            var i = MathHelper.Hermite(0, 0, 1, 0, Interpolation);
            Position = Vector2.Hermite(OutPosition, InPosition - OutPosition, InPosition, Vector2.Zero, i);
        }

        #endregion

        #region Private Methods

        private void StateChangedHandler(object sender, EventArgs e)
        {
            // The form stays visible while moving and while In.
            Visible = State != State.Out;
            switch (State)
            {
                case State.Out: Interpolation = 0; break;
                case State.In: Interpolation = 1; break;
            }
        }

        #endregion
    }
}
