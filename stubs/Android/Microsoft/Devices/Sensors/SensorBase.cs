// Stand-in for the WP7-style Microsoft.Devices.Sensors that MonoGame for Android ships: this
// device has no accelerometer and no compass (IsSupported is false), so no reading ever arrives.
using System;

namespace Microsoft.Devices.Sensors
{
    public abstract partial class SensorBase<TSensorReading> : IDisposable where TSensorReading : ISensorReading
    {
        public TimeSpan TimeBetweenUpdates { get; set; }
        public bool IsDataValid { get; protected set; }
        public TSensorReading CurrentValue { get; protected set; }

        public event EventHandler<SensorReadingEventArgs<TSensorReading>> CurrentValueChanged;

        public virtual void Start()
        {
            throw new SensorFailedException("The sensor is not present on this device.");
        }

        public virtual void Stop() { }

        public void Dispose() { }
    }
}
