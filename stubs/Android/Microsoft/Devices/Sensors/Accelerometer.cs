// Stand-in for MonoGame for Android's Microsoft.Devices.Sensors.Accelerometer (not present here).
using System;
using Microsoft.Xna.Framework;

namespace Microsoft.Devices.Sensors
{
    public sealed partial class Accelerometer : SensorBase<AccelerometerReading>
    {
        public static bool IsSupported { get { return false; } }
    }
}
