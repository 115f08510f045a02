/*
 * Exposes the platform accelerometer as a Sensor of Vector3. Availability is probed once in the
 * constructor, and readings arrive at the game's target frame interval. Each reading is copied
 * into CurrentValue, which raises CurrentValueChanged, and EnabledChanged starts or stops the
 * platform sensor.
 */
using System;
using Microsoft.Devices.Sensors;
using Microsoft.Xna.Framework;

namespace DalviLia.Framework.Devices.Sensors
{
    public sealed class Accelerometer : Sensor<Vector3>
    {
        private Microsoft.Devices.Sensors.Accelerometer accelerometer;

        internal Accelerometer(Game game)
            : base(game)
        {
            try
            {
                // An access denial while probing support is treated as no accelerometer.
                this.IsAvailable = Microsoft.Devices.Sensors.Accelerometer.IsSupported;
            }
            catch (UnauthorizedAccessException)
            {
                this.IsAvailable = false;
            }

            // The platform object exists only when available; because the base setter refuses to
            // enable an unavailable device, the EnabledChanged handler never reaches a null
            // accelerometer.
            if (this.IsAvailable)
            {
                this.accelerometer = new Microsoft.Devices.Sensors.Accelerometer();
                this.accelerometer.TimeBetweenUpdates = this.Game.TargetElapsedTime;
                this.accelerometer.CurrentValueChanged += this.accelerometer_CurrentValueChanged;
            }

            this.EnabledChanged += Accelerometer_EnabledChanged;
        }

        private void Accelerometer_EnabledChanged(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                try
                {
                    // A start failure is swallowed, so Enabled stays true while no readings
                    // arrive.
                    this.accelerometer.Start();
                }
                catch (SensorFailedException)
                {
                }
            }
            else
            {
                this.accelerometer.Stop();
            }
        }

        private void accelerometer_CurrentValueChanged(object sender, SensorReadingEventArgs<AccelerometerReading> e)
        {
            this.CurrentValue = new Vector3(
                (float)e.SensorReading.Acceleration.X,
                (float)e.SensorReading.Acceleration.Y,
                (float)e.SensorReading.Acceleration.Z);
        }
    }
}
