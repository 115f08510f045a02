// Stand-in for MonoGame for Android's Microsoft.Devices.Sensors.Compass (not present here).
using System;

namespace Microsoft.Devices.Sensors
{
    public sealed partial class Compass : SensorBase<CompassReading>
    {
        public static bool IsSupported { get { return false; } }
    }
}
