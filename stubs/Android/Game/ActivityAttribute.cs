// Stand-in for Mono.Android's [Activity] attribute (Android.App.ActivityAttribute) and the
// android.content.pm enums it takes. On Android the build turns it into the manifest entry; here it
// is only read back by whoever wants to (the host program starts the MainLauncher activity).
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed partial class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }

        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }
}

namespace Android.Content.PM
{
    /// <summary>android.content.pm.ActivityInfo.SCREEN_ORIENTATION_* values.</summary>
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        User = 2,
        Behind = 3,
        Sensor = 4,
        Nosensor = 5,
        SensorLandscape = 6,
        SensorPortrait = 7,
        ReverseLandscape = 8,
        ReversePortrait = 9,
        FullSensor = 10,
        UserLandscape = 11,
        UserPortrait = 12,
        FullUser = 13,
        Locked = 14
    }

    /// <summary>android.content.pm.ActivityInfo.CONFIG_* flags.</summary>
    [Flags]
    public enum ConfigChanges
    {
        Keyboard = 0x10,
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        ScreenSize = 0x400
    }
}
