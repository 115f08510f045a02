/*
 * An invisible control that slides its owner between OutPosition and InPosition. Show and Hide
 * start the Appearing and Disappearing states. Update moves Interpolation by elapsed time over
 * Duration, eases it with a Hermite curve, writes the owner's position, and switches to In or Out
 * at the ends. Each state change or initialization toggles the owner's visibility when Optimized,
 * plays Sound on Appearing, and pins Interpolation to 0 or 1.
 */
using System;
using Microsoft.Xna.Framework;

namespace DalviLia.Framework.Forms
{
    public class MovingBehavior : Control
    {
        public MovingBehavior(Control owner) : base(owner.ScreenManager)
        {
            Owner = owner;
            Visible = false;

            Optimized = true;
            Symmetric = false;
            Duration = TimeSpan.FromSeconds(1);

            // Both events share one handler, so the owner's visibility is applied when this
            // control is initialized and not only on a later state change.
            InitializedChanged += MovingBehavior_StateChanged;
            StateChanged += MovingBehavior_StateChanged;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Only the end states snap the owner into place; transitional states are left for
            // Update to move.
            if (State == State.In)
            {
                Owner.Position = InPosition;
            }
            else if (State == State.Out)
            {
                Owner.Position = OutPosition;
            }
        }

        public float Interpolation { get; private set; }
        public TimeSpan Duration { get; set; }

        public Vector2 InPosition { get; set; }
        public Vector2 OutPosition { get; set; }

        /// <summary>
        /// Component to offset in this component
        /// </summary>
        public Control Owner { get; private set; }

        /// <summary>
        /// Disable owner when appropriate.
        /// </summary>
        public bool Optimized { get; set; }

        /// <summary>
        /// When false, the curve starts with slope 1 and eases only at the end; when true, both
        /// ends have zero slope.
        /// </summary>
        public bool Symmetric { get; set; }

        private State state;

        public State State
        {
            get
            {
                return state;
            }
            set
            {
                if (State != value)
                {
                    state = value;
                    StateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler<EventArgs> StateChanged;

        private void MovingBehavior_StateChanged(object sender, EventArgs e)
        {
            if (Optimized)
            {
                Owner.Visible = State != State.Out;
                Owner.Enabled = State != State.Out;
            }

            switch (State)
            {
                case State.Appearing:
                    Sound?.Play();
                    break;
                

                case State.Out:
                    Interpolation = 0;
                    break;

                case State.In:
                    Interpolation = 1;
                    break;
            }
        }

        public void Show()
        {
            // Reversing from Disappearing keeps the current Interpolation, so the motion turns
            // back from where it is instead of restarting.
            if (State == State.Out || State == State.Disappearing)
            {
                State = State.Appearing;
            }
        }

        public void Hide()
        {
            if (State == State.In || State == State.Appearing)
            {
                State = State.Disappearing;
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // This is the fraction of Duration covered by this frame: with 1 second and a 16.7 ms
            // frame it is about 0.0167, so a full move takes about 60 frames.
            float dt = (float)(gameTime.ElapsedGameTime.Ticks / (float)Duration.Ticks);

            switch (State)
            {
                case State.Appearing:
                    Interpolation = MathHelper.Clamp(Interpolation + dt, 0f, 1f);
                    // Clamping makes the value land exactly on 1 or 0, which these equality checks
                    // depend on to reach In or Out.
                    if (Interpolation == 1f)
                    {
                        State = State.In;
                    }
                    break;
                case State.Disappearing:
                    Interpolation = MathHelper.Clamp(Interpolation - dt, 0f, 1f);
                    if (Interpolation == 0f)
                    {
                        State = State.Out;
                    }
                    break;
            }


            // Smoothstep function little different to make it symmetric
            float value = MathHelper.Hermite(0, Symmetric ? 0 : 1, 1, 0, Interpolation);

            // Interpolate between in and out position
            Owner.Position = (1f - value) * OutPosition + value * InPosition;
        }
    }
}
