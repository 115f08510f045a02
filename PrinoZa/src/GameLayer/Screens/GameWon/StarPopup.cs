/*
 * A star picture driven by a small state machine. Show sets Appearing, Update moves the star to In
 * after 400 ms, and Hide sets Out at once. The star's own StateChanged handler is subscribed in
 * the constructor, so it runs before any outside handler. It resets the timer, toggles visibility,
 * and on In plays the blast sound and snaps to the resting position and full size. The owner
 * supplies the positions and scales.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using Microsoft.Xna.Framework.Graphics;

namespace PrinoZa.GameLayer.Screens.GameWon
{
    public class StarPopup : PictureBox
    {
        private TimeSpan animationTime = TimeSpan.FromMilliseconds(400);
        private TimeSpan fadeTime = TimeSpan.FromMilliseconds(100);
        private TimeSpan elapsedTime;

        private State state;
        public State State
        {
            get
            {
                return state;
            }
            private set
            {
                // Setting the same state again raises no event, so a repeated Show while the star
                // is Appearing does not restart its timer.
                if (state != value)
                {
                    state = value;
                    if (StateChanged != null)
                        StateChanged(this, EventArgs.Empty);
                }
            }
        }
        public event EventHandler StateChanged;

        public Vector2 OnPosition { get; set; }
        public Vector2 OffPosition { get; set; }
        public float MinScale { get; set; }
        public float MaxScale { get; set; }

        public StarPopup(ScreenManager screenManager)
            : base(screenManager)
        {
            StateChanged += StarPopup_StateChanged;
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            BackgroundImage = new Sprite(Game.Content.Load<Texture2D>("GameScreen/PauseMenu/Star"));
            Sound = Game.Content.Load<SoundEffect>("../Common/Audio/Effects/Blast").CreateInstance();
        }
        
        public void Show()
        {
            State = State.Appearing;
        }
        public void Hide()
        {
            State = State.Out;
        }

        private void StarPopup_StateChanged(object sender, EventArgs e)
        {
            elapsedTime = TimeSpan.Zero;
            // Only Out hides and disables the star. Appearing makes it visible so the fade-in can
            // be seen.
            Enabled = !(State == State.Out);
            Visible = !(State == State.Out);

            if (State == State.In)
            {
                Sound.Play();
                Opacity = 1;
                Scale = MaxScale;
                Position = OnPosition;
            }
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (State == State.Appearing || State == State.Disappearing)
                elapsedTime += gameTime.ElapsedGameTime;

            // Transitions are checked before animating. On the frame the time runs out, the
            // handler's In values are kept instead of being overwritten with a percent above 1.
            if (State == State.Appearing && elapsedTime >= animationTime)
            {
                State = State.In;
            }
            else if (State == State.Disappearing && elapsedTime >= fadeTime)
            {
                State = State.Out;
            }

            if (State == State.Appearing)
            {
                float percent = (float)elapsedTime.Ticks / (float)animationTime.Ticks;
                Opacity = percent;
                // Scale holds at MinScale for the first half, then grows with percent to the sixth
                // power. At 0.75 that power is about 0.178, giving 0.5 + 0.35 × 0.178 ≈ 0.56 with
                // the display's limits of 0.5 and 0.85. It reaches 0.85 only when the star lands.
                Scale = MinScale + (percent > 0.5 ? (MaxScale - MinScale) * (float)Math.Pow(percent, 6) : 0);
                Position = ((1f - percent) * OffPosition) + (percent * OnPosition);
            }
            else if (State == State.Disappearing)
            {
                float percent = (float)elapsedTime.Ticks / (float)fadeTime.Ticks;
                Opacity = 1f - percent;
            }
        }
    }
}
