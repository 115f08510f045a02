/*
 * Moves a button around a resting point as the device tilts. Accelerometer readings arrive through
 * an event, are remapped for landscape orientation, and are low-pass filtered into Low. Each
 * Update clamps Low's X and Y to plus or minus Threshold and scales them by Range into an offset
 * from BasePosition. Position then eases toward that target by a (1 - Friction) share of the
 * remaining gap. The sensor handler and Update share only Low.
 */
using Microsoft.Xna.Framework;
using System;
using DalviLia.Framework.Devices.Sensors;
using DalviLia.Framework.Input.Touch;
using DalviLia.Framework.Text;

namespace DalviLia.Framework.Forms
{
    public class SlidingControl : Button
    {
        #region Fields

        public event EventHandler<EventArgs> BasePositionChanged;
        public event EventHandler<EventArgs> FrictionChanged;
        public event EventHandler<EventArgs> RangeChanged;
        public event EventHandler<EventArgs> ThresholdChanged;

        private Vector2 basePosition = Vector2.Zero;
        /// <summary>
        /// Kept in 0..1 by the setter; 0.67 means each Update closes 33% of the gap to the target.
        /// </summary>
        private float friction = 0.67f;
        private Vector2 range = Vector2.Zero;
        /// <summary>
        /// Tilt beyond this magnitude is clamped, so an offset saturates at Threshold times Range.
        /// </summary>
        private float threshold = 0.75f;

        #endregion

        #region Constructors

        public SlidingControl(ScreenManager screenManager) :
            base(screenManager)
        {
            // Smoothing weight for Smooth: 0.2 moves Low a fifth of the way toward each new
            // reading.
            this.Alpha = 0.2f;

            this.Devices.Accelerometer.CurrentValueChanged += this.Accelerometer_CurrentValueChanged;
        }

        #endregion

        #region Properties

        public float Alpha { get; set; }

        public Vector2 BasePosition
        {
            get { return this.basePosition; }
            set
            {
                if (this.BasePosition != value)
                {
                    this.basePosition = value;
                    // Position snaps to the new base at once instead of easing there.
                    this.Position = this.BasePosition;
                    if (this.BasePositionChanged != null)
                        this.BasePositionChanged(this, EventArgs.Empty);
                }
            }
        }

        public float Friction
        {
            get { return this.friction; }
            set
            {
                // At 1 the control stops moving in Update; at 0 it jumps straight to the target.
                value = MathHelper.Clamp(value, 0, 1);
                if (this.Friction != value)
                {
                    this.friction = value;
                    if (this.FrictionChanged != null)
                        this.FrictionChanged(this, EventArgs.Empty);
                }
            }
        }

        public Vector2 Range
        {
            get { return this.range; }
            set
            {
                if (this.Range != value)
                {
                    this.range = value;
                    if (this.RangeChanged != null)
                        this.RangeChanged(this, EventArgs.Empty);
                }
            }
        }

        public float Threshold
        {
            get { return this.threshold; }
            set
            {
                if (this.Threshold != value)
                {
                    this.threshold = value;
                    if (this.ThresholdChanged != null)
                        this.ThresholdChanged(this, EventArgs.Empty);
                }
            }
        }

        public Vector3 Low { get; private set; }

        #endregion

        #region Methods

        private void Accelerometer_CurrentValueChanged(object sender, EventArgs e)
        {
            Vector3 acceleration = this.ApplyOrientation(this.Devices.Accelerometer.CurrentValue);
            this.Low = Smooth(this.Low, acceleration, this.Alpha);
        }

        /// <summary>
        /// LandscapeLeft swaps X and Y and negates both, LandscapeRight only swaps them, and every
        /// other orientation passes the reading through.
        /// </summary>
        private Vector3 ApplyOrientation(Vector3 v)
        {
            switch (this.Game.Window.CurrentOrientation)
            {
                case DisplayOrientation.LandscapeLeft:
                    return new Vector3(-v.Y, -v.X, v.Z);

                case DisplayOrientation.LandscapeRight:
                    return new Vector3(v.Y, v.X, v.Z);

                default:
                    return v;
            }
        }

        /// <summary>
        /// Exponential smoothing: with old 0, new 1 and alpha 0.2 the result is 0.2, then 0.36 on
        /// the next identical reading.
        /// </summary>
        private static Vector3 Smooth(Vector3 oldVector, Vector3 newVector, float alpha)
        {
            return (oldVector + alpha * (newVector - oldVector));
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Example: Low.X 0.9 with Threshold 0.75 and Range.X 40 clamps to 0.75 and gives an
            // offset of 30.
            var gravity = new Vector2(
                MathHelper.Clamp(this.Low.X, -this.Threshold, this.Threshold) * this.Range.X, 
                MathHelper.Clamp(this.Low.Y, -this.Threshold, this.Threshold) * this.Range.Y);

            this.Position += (1 - this.Friction) * (this.BasePosition + gravity - this.Position);
        }

        #endregion
    }
}
