// Stand-in for Android's android.content.pm.PackageInfo.
namespace Android.Content.PM
{
    public partial class PackageInfo
    {
        public string PackageName;
        public string VersionName;
    }
}
