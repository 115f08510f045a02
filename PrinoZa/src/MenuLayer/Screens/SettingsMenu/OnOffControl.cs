/*
 * Implements an on/off switch drawn as a slider thumb over a background image, with a tinted bar
 * whose opacity follows the thumb. The thumb travels between two x limits set in Initialize and
 * rests at the end matching Value. OnTap nudges the thumb one pixel off its resting end. Update
 * then slides it toward the other end and flips Value when it arrives, which raises ValueChanged
 * and snaps the thumb exactly to the matching limit.
 */
using System;
using Microsoft.Xna.Framework;
using DalviLia.Framework;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

namespace PrinoZa.MenuLayer.Screens.SettingsMenu
{
    public class OnOffControl : Control
    {
        private Bar bar;
        private PictureBox sliderBackground;
        private PictureBox slider;
        /// <summary>
        /// These thumb limits are 28% and 72% of the background width. Update compares positions
        /// against them with exact equality, so the thumb must reach them through the clamp or a
        /// direct set.
        /// </summary>
        private float sliderMinimumX;
        private float sliderMaximumX;
        private bool value;

        public bool Value
        {
            get
            {
                return this.value;
            }
            set
            {
                // ValueChanged fires only on an actual change; assigning the current value does
                // nothing.
                if (this.value != value)
                {
                    this.value = value;

                    if (this.ValueChanged != null)
                    {
                        this.ValueChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public Color FillColor
        {
            get
            {
                return this.bar.TintColor;
            }
            set
            {
                this.bar.TintColor = value;
            }
        }

        /// <summary>
        /// OnTap consults this function, and a tap is ignored when it returns false.
        /// </summary>
        public Func<bool> CheckRequirementsFunction { get; set; }

        public event EventHandler ValueChanged;

        public OnOffControl(ScreenManager screenManager)
            : base(screenManager)
        {
            this.AutoSize = false;

            this.bar = new Bar(this.ScreenManager);
            this.Controls.Add(this.bar);

            this.sliderBackground = new PictureBox(this.ScreenManager);
            this.Controls.Add(this.sliderBackground);

            this.slider = new PictureBox(this.ScreenManager);

            this.slider.HorizontalAlignment = HorizontalAlignment.Center;
            this.slider.VerticalAlignment = VerticalAlignment.Center;

            this.Controls.Add(this.slider);

            // Both handlers also run on InitializedChanged, so once the control is initialized the
            // thumb snaps to the end for Value and the bar opacity is computed.
            this.InitializedChanged += this.Slider_PositionChanged;
            this.slider.PositionChanged += this.Slider_PositionChanged;

            this.InitializedChanged += this.OnOffControl_ValueChanged;
            this.ValueChanged += this.OnOffControl_ValueChanged;
        }

        public override void Initialize()
        {
            base.Initialize();

            // This reads BackgroundImage sizes, so LoadContent must have set the images before
            // this runs.
            this.Size = this.sliderBackground.Size;

            // The bar is inset by 9% of the width and 16% of the height on every side. With a 100
            // by 50 image it sits at (9, 8) with size 82 by 34.
            this.bar.Position = new Vector2(
                this.sliderBackground.BackgroundImage.Width * 0.09f,
                this.sliderBackground.BackgroundImage.Height * 0.16f);
            this.bar.Size = new Vector2(
                this.sliderBackground.BackgroundImage.Width - 2 * this.bar.Position.X,
                this.sliderBackground.BackgroundImage.Height - 2 * this.bar.Position.Y);

            this.sliderMinimumX = this.sliderBackground.BackgroundImage.Width * 0.28f;
            this.sliderMaximumX = this.sliderBackground.BackgroundImage.Width * 0.72f;

            this.slider.Position = new Vector2(this.sliderMinimumX, this.Size.Height / 2);
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            this.slider.BackgroundImage = new Sprite(this.Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/SettingsMenu/OnOffFront"));
            this.sliderBackground.BackgroundImage = new Sprite(this.Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/SettingsMenu/OnOffBack"));
        }

        /// <summary>
        /// Clamping to the limits lets Update land exactly on an end even when a step overshoots
        /// it.
        /// </summary>
        private void ChangeSliderPosition(float difference)
        {
            this.slider.Position = new Vector2(
                MathHelper.Clamp(
                    this.slider.Position.X + difference, this.sliderMinimumX, this.sliderMaximumX),
                this.slider.Position.Y);
        }

        public void OnTap()
        {
            // The one-pixel nudge moves the thumb off its resting end, which lets the next Update
            // start carrying it to the opposite end.
            if (this.CheckRequirementsFunction.Invoke())
            {
                this.slider.Position = new Vector2(
                    this.Value ? this.sliderMaximumX - 1 : this.sliderMinimumX + 1, this.slider.Position.Y);
            }
        }

        private void Slider_PositionChanged(object sender, EventArgs e)
        {
            // Opacity goes from 0 at the minimum to 1 at the maximum. With limits 28 and 72, a
            // thumb at 50 gives 0.5.
            this.bar.Opacity = (this.slider.Position.X - this.sliderMinimumX) / (this.sliderMaximumX - this.sliderMinimumX);
        }

        private void OnOffControl_ValueChanged(object sender, EventArgs e)
        {
            this.slider.Position = new Vector2(this.Value ? this.sliderMaximumX : this.sliderMinimumX, this.slider.Position.Y);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // A thumb resting at the end for Value stays put. Otherwise each frame moves it half
            // the distance left to the other end, at least 1. For example, after a tap on true
            // with limits 28 and 72, it goes 71, 49.5, 38.75, 33.375, 30.69, 29.34, 28.34 and is
            // then clamped to 28. The next Update sees the minimum and sets Value to false.
            if (this.Value)
            {
                if (this.slider.Position.X == this.sliderMinimumX)
                {
                    this.Value = false;
                }
                else if (this.slider.Position.X != this.sliderMaximumX)
                {
                    var speed = (this.slider.Position.X - this.sliderMinimumX) / 2;
                    this.ChangeSliderPosition(-(speed < 1 ? 1 : speed));
                }
            }
            else if (!this.Value)
            {
                if (this.slider.Position.X == this.sliderMaximumX)
                {
                    this.Value = true;
                }
                else if (this.slider.Position.X != this.sliderMinimumX)
                {
                    var speed = (this.sliderMaximumX - this.slider.Position.X) / 2;
                    this.ChangeSliderPosition(speed < 1 ? 1 : speed);
                }
            }
        }
    }
}
