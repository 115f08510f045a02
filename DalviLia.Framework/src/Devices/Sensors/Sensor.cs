/*
 * Adds the latest reading to Device; each platform callback in a subclass stores its reading here,
 * and every store raises CurrentValueChanged.
 */
using System;
using Microsoft.Xna.Framework;

namespace DalviLia.Framework.Devices.Sensors
{
    public abstract class Sensor<T> : Device
    {
        public event EventHandler CurrentValueChanged;

        private T currentValue;
        public T CurrentValue
        {
            get
            {
                return this.currentValue;
            }

            protected set
            {
                // There is no equality check, so repeated identical readings each raise the event.
                this.currentValue = value;
                if (this.CurrentValueChanged != null)
                {
                    this.CurrentValueChanged(this, EventArgs.Empty);
                }
            }
        }

        internal Sensor(Game game)
            : base(game)
        {
        }
    }
}
