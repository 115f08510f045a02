/*
 * A container whose header control opens and closes the other child controls with a sliding
 * animation. Header taps, Show and Hide move State through Out, Appearing, In and Disappearing.
 * Update moves elapsed toward LoadingTime or back to zero and eases that fraction. It then stacks
 * the children below the header, each sliding out from behind it, and sizes the container to the
 * header plus the revealed height. Children are enabled and shown only while State is not Out.
 */
using System;
using Microsoft.Xna.Framework;
using DalviLia.Framework.Input.Touch;

namespace DalviLia.Framework.Forms
{
    public class Collapse : Control
    {
        public event EventHandler StateChanged;
        public event EventHandler HeaderChanged;

        private State state;
        public State State
        {
            get
            {
                return this.state;
            }

            private set
            {
                if (this.State != value)
                {
                    this.state = value;
                    if (this.StateChanged != null)
                    {
                        this.StateChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        public float Spacing { get; set; }
        public TimeSpan TimeUnit { get; private set; }
        public TimeSpan LoadingTime
        {
            get
            {
                // Counts every control, header included, e.g. a header with 3 children gives 4 *
                // 100 ms = 400 ms; adding or removing controls mid-animation changes the target.
                return new TimeSpan(this.Controls.Count * this.TimeUnit.Ticks);
            }
        }
        
        private Control header;
        public Control Header
        {
            get
            {
                return this.header;
            }

            set
            {
                if (this.Header != value)
                {
                    // The old header is removed and unsubscribed before the new one is attached.
                    if (this.header != null)
                    {
                        this.Controls.Remove(this.header);
                        this.header.ParentChanged -= this.Header_ParentChanged;
                        this.Header.Tap -= this.Header_Tap;
                    }

                    this.header = value;

                    if (this.header != null)
                    {
                        this.Controls.Add(this.header);
                        // ParentChanged is subscribed only after Add, so any parent change raised
                        // by Add itself does not clear the header it has just set; a later move to
                        // another parent clears it.
                        this.header.ParentChanged += this.Header_ParentChanged;
                        this.Header.Tap += this.Header_Tap;
                    }

                    if (this.HeaderChanged != null)
                    {
                        this.HeaderChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        private TimeSpan elapsed;

        public Collapse(ScreenManager screenManager)
            : base(screenManager)
        {
            this.TimeUnit = TimeSpan.FromMilliseconds(100);
            this.StateChanged += this.Collapse_StateChanged;
        }

        private void Header_ParentChanged(object sender, EventArgs e)
        {
            this.Header = null;
        }

        private void Collapse_StateChanged(object sender, EventArgs e)
        {
            for (int index = 0; index < this.Controls.Count; index++)
            {
                if (this.Controls[index] != this.Header)
                {
                    // Children stay enabled while Appearing, In or Disappearing; Update then hides
                    // those still tucked behind the header.
                    this.Controls[index].Enabled = this.State != State.Out;
                    this.Controls[index].Visible = this.Controls[index].Enabled;
                }
            }
        }

        public void Show()
        {
            // Reversing from Disappearing keeps the current elapsed, so the slide turns around
            // without a jump.
            if (this.State == State.Out || this.State == State.Disappearing)
            {
                this.State = State.Appearing;
            }
        }

        public void Hide()
        {
            if (this.State == State.In || this.State == State.Appearing)
            {
                this.State = State.Disappearing;
            }
        }

        private void Header_Tap(object sender, GestureEventArgs e)
        {
            switch (this.State)
            {
                case State.Appearing:
                case State.In:
                    this.Hide();
                    break;
                case State.Out:
                case State.Disappearing:
                    this.Show();
                    break;
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            switch (this.State)
            {
                case State.Appearing:
                    this.elapsed += gameTime.ElapsedGameTime;
                    // Overshoot is clamped so the final layout is exactly fully open.
                    if (this.elapsed > this.LoadingTime)
                    {
                        this.elapsed = this.LoadingTime;
                        this.State = State.In;
                    }
                    break;
                case State.Disappearing:
                    this.elapsed -= gameTime.ElapsedGameTime;
                    if (this.elapsed < TimeSpan.Zero)
                    {
                        this.elapsed = TimeSpan.Zero;
                        this.State = State.Out;
                    }
                    break;
            }

            float resultPosition = MathHelper.Clamp((float)this.elapsed.Ticks / (float)this.LoadingTime.Ticks, 0.0f, 1.0f);
            // Hermite(0,0,1,0,t) equals 3t² - 2t³, which eases both ends, e.g. t = 0.25 gives
            // 0.15625 and t = 0.5 gives 0.5.
            resultPosition = MathHelper.Hermite(0, 0, 1, 0, resultPosition);

            float totalHeight = 0;
            float elementHeight = 0;
            // Sums Spacing plus height for each non-header child; elementHeight ends up as the
            // last such child's height.
            for (int index = 0; index < this.Controls.Count; index++)
            {
                if (this.Controls[index] != this.Header)
                {
                    elementHeight = this.Controls[index].Size.Height;
                    totalHeight += this.Spacing + elementHeight;
                }
            }

            float height = resultPosition * totalHeight;

            // Without a header, nothing is positioned or resized, although the animation state
            // still advances.
            if (this.Header == null)
            {
                return;
            }

            this.Size = new Size(this.Header.Size.Width, (int)(this.Header.Size.Height + height));

            this.Header.Position = new Vector2(this.Header.Position.X, 0);
            // Starts the last child so that, when closed, its bottom lines up with the header's
            // bottom. For example, with a header of height 50, two children of height 40 and
            // Spacing 10, fully open gives a height of 100. The last child's top is then 110 and
            // the first child's is 60, and the container becomes 150 tall.
            float headerTop = this.Header.Size.Height - elementHeight;
            float currentTop = headerTop + height;
            for (int index = this.Controls.Count - 1; index >= 0; index--)
            {
                if (this.Controls[index] != this.Header)
                {
                    float controlHeight = this.Controls[index].Size.Height;
                    float initialTop = this.Header.Size.Height - controlHeight;
                    // Math.Max keeps a child from rising above its tucked position, and it turns
                    // visible only once it has moved below that position.
                    this.Controls[index].Position = new Vector2(this.Controls[index].Position.X, Math.Max(currentTop, initialTop));
                    this.Controls[index].Visible = this.Controls[index].Position.Y > initialTop;

                    currentTop -= this.Spacing + controlHeight;
                }
            }
        }
    }
}
