/*
 * Creates one accelerometer, compass and vibration wrapper for a game; each starts disabled and is
 * switched on through its own Enabled property.
 */
using Microsoft.Xna.Framework;
using DalviLia.Framework.Devices.Sensors;

namespace DalviLia.Framework.Devices
{
    public class DeviceManager
    {
        public Game Game { get; private set; }

        public Accelerometer Accelerometer { get; private set; }
        public Compass Compass { get; private set; }
        public VibrateController VibrateController { get; private set; }

        public DeviceManager(Game game)
        {
            this.Game = game;
            this.Accelerometer = new Accelerometer(this.Game);
            this.Compass = new Compass(this.Game);
            this.VibrateController = new VibrateController(this.Game);
        }
    }
}
