// Stand-in for Android's android.os.Build: the device's maker, model and OS release.
namespace Android.OS
{
    public static partial class Build
    {
        public static string Manufacturer { get { return "DesktopGL"; } }
        public static string Model { get { return System.Environment.OSVersion.Platform.ToString(); } }

        public static partial class VERSION
        {
            public static string Release { get { return "4.4"; } }
        }
    }
}
