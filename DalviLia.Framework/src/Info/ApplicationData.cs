using System;
using Android.Content;
using Android.Content.PM;
using Microsoft.Xna.Framework;

namespace DalviLia.Framework.Info
{
    /// <summary>
    /// Information about this Application. 
    /// </summary>
    public static class ApplicationData
    {
        /// <summary>
        /// The Android package this Application is a part of.
        /// </summary>
        public static string Bundle { get; private set; }

        /// <summary>
        /// The current Android package version.
        /// </summary>
        public static Version Version { get; private set; }

        /// <summary>
        /// Runs on first access, so Game.Activity must already be set by then.
        /// </summary>
        static ApplicationData()
        {
            Bundle = Game.Activity.PackageName;
            PackageInfo package = Game.Activity.PackageManager.GetPackageInfo(Bundle, 0);
            // The Version constructor throws unless VersionName is in numeric dotted form, such as
            // 1.2 or 1.2.3.
            Version = new Version(package.VersionName);
        }
    }
}
