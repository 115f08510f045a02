// Stand-in for MonoGame for Android's Microsoft.Devices.Sensors.Accelerometer (not present here).
using System;
using Microsoft.Xna.Framework;

namespace Microsoft.Devices.Sensors
{
    public partial struct AccelerometerReading : ISensorReading
    {
        public Vector3 Acceleration { get; set; }
        public DateTimeOffset Timestamp { get; set; }
    }
}
