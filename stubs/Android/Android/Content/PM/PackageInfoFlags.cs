// Stand-in for Android's android.content.pm.PackageManager: knows only the app's own package.
using System;
using System.Reflection;

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
    }
}
