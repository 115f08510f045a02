// Stand-in for the WP7-style Microsoft.Devices.Sensors that MonoGame for Android ships: this
// device has no accelerometer and no compass (IsSupported is false), so no reading ever arrives.
using System;

namespace Microsoft.Devices.Sensors
{
    public partial class SensorReadingEventArgs<T> : EventArgs where T : ISensorReading
    {
        public T SensorReading { get; set; }
    }
}
