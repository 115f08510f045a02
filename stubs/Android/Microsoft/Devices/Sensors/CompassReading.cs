// Stand-in for MonoGame for Android's Microsoft.Devices.Sensors.Compass (not present here).
using System;

namespace Microsoft.Devices.Sensors
{
    public partial struct CompassReading : ISensorReading
    {
        public double TrueHeading { get; set; }
        public DateTimeOffset Timestamp { get; set; }
    }
}
