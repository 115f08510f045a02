// Stand-in for Android's android.content.pm.PackageManager: knows only the app's own package.
using System;
using System.Reflection;

namespace Android.Content.PM
{
    public partial class PackageManager
    {
        private readonly Context context;

        internal PackageManager(Context context) { this.context = context; }

        /// <summary>The version name is the version of the assembly that holds the activity.</summary>
        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != context.PackageName)
                throw new InvalidOperationException("NameNotFoundException: " + packageName);
            return new PackageInfo { PackageName = packageName, VersionName = context.GetType().Assembly.GetName().Version.ToString() };
        }
    }
}
