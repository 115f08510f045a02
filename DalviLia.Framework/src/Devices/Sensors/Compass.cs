/*
 * Exposes the platform compass as a Sensor of double holding the true heading. Support is probed
 * once, and either an access denial or a COM failure counts as unavailable. Readings arrive at the
 * game's target frame interval, and EnabledChanged starts or stops the platform compass.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Devices.Sensors;
using Microsoft.Xna.Framework;

namespace DalviLia.Framework.Devices.Sensors
{
    public sealed class Compass : Sensor<double>
    {
        private Microsoft.Devices.Sensors.Compass compass;

        internal Compass(Game game)
            : base(game)
        {
            try
            {
                this.IsAvailable = Microsoft.Devices.Sensors.Compass.IsSupported;
            }
            catch (UnauthorizedAccessException)
            {
                this.IsAvailable = false;
            }
            catch (COMException)
            {
                this.IsAvailable = false;
            }

            // The compass object is created only when available; Device.Enabled keeps the handler
            // from running against a null compass.
            if (this.IsAvailable)
            {
                this.compass = new Microsoft.Devices.Sensors.Compass();
                this.compass.TimeBetweenUpdates = this.Game.TargetElapsedTime;
                this.compass.CurrentValueChanged += this.compass_CurrentValueChanged;
            }

            this.EnabledChanged += Compass_EnabledChanged;
        }

        private void Compass_EnabledChanged(object sender, System.EventArgs e)
        {
            if (this.Enabled)
            {
                try
                {
                    // A failed start is ignored, so the sensor reports enabled but CurrentValue
                    // stops changing.
                    this.compass.Start();
                }
                catch (SensorFailedException)
                {
                }
            }
            else
            {
                this.compass.Stop();
            }
        }

        private void compass_CurrentValueChanged(object sender, SensorReadingEventArgs<CompassReading> e)
        {
            // True heading, in degrees from geographic north.
            this.CurrentValue = e.SensorReading.TrueHeading;
        }
    }
}
