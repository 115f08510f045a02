/*
 * Wraps the Android vibrator service: it is available when the service exists and reports a
 * vibrator, and Start and Stop do nothing unless Enabled is true, which Device permits only when
 * available.
 */
using System;
using Android.Content;
using Android.OS;
using Microsoft.Xna.Framework;

namespace DalviLia.Framework.Devices
{
    public sealed class VibrateController : Device
    {
	private global::Android.OS.Vibrator vibrateController;
        internal VibrateController(Game game) : base(game) 
	{
		vibrateController = (Vibrator)global::Microsoft.Xna.Framework.Game.Activity.GetSystemService(Context.VibratorService);
		this.IsAvailable = vibrateController != null && vibrateController.HasVibrator;
	}

        public void Start(TimeSpan duration)
        {
            // The cast truncates to whole milliseconds, e.g. 1.5 ms becomes 1.
            if (this.Enabled)
                vibrateController.Vibrate((long)duration.TotalMilliseconds);
        }

        public void Stop()
        {
            if (this.Enabled)
                vibrateController.Cancel();
        }
    }
}
