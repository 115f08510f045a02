// Stand-in for the WP7-style Microsoft.Devices.Sensors that MonoGame for Android ships: this
// device has no accelerometer and no compass (IsSupported is false), so no reading ever arrives.
using System;

namespace Microsoft.Devices.Sensors
{
    public interface ISensorReading
    {
        DateTimeOffset Timestamp { get; }
    }
}
