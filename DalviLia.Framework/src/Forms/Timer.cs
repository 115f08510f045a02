/*
 * Runs one-shot callbacks after a given amount of game time. Add stores each interval and its
 * callback at the same index of two parallel lists. Update counts every interval down by the
 * elapsed time, and when one reaches zero it removes the pair and invokes the callback.
 */
using System;
using System.Collections.Generic;

namespace DalviLia.Framework.Forms
{
    public class Timer
    {
        #region Constructors

        public Timer()
        {
            this.intervals = new List<TimeSpan>();
            this.callbacks = new List<Action>();
        }

        #endregion

        #region Fields

        private List<Action> callbacks;
        private List<TimeSpan> intervals;

        #endregion

        #region Methods

        public void Add(TimeSpan interval, Action callback)
        {
            if (interval <= TimeSpan.Zero)
                throw new ArgumentException("The interval is less than or equal to zero.", "interval");
            if (callback == null)
                throw new ArgumentException("The callback should not benull.", "callback");

            this.intervals.Add(interval);
            this.callbacks.Add(callback);
        }

        public void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            for (int index = 0; index < this.intervals.Count; index++)
            {
                // Floored at zero so an overshoot still fires: a 100 ms interval with 16 ms frames
                // reaches zero on the seventh Update.
                this.intervals[index] = new TimeSpan(Math.Max(this.intervals[index].Ticks - gameTime.ElapsedGameTime.Ticks, 0));
                if (this.intervals[index] == TimeSpan.Zero)
                {
                    var callback = this.callbacks[index];
                    this.callbacks.RemoveAt(index);
                    this.intervals.RemoveAt(index);
                    // The pair is removed before the callback runs, and index steps back so the
                    // element that slid into this slot is not skipped.
                    index--;
                    callback();
                }
            }
        }

        #endregion
    }
}
