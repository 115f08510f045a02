// Stand-in for Android's android.app.Instrumentation: the OS's way into an activity's lifecycle.
// The host program (stubs/Host) calls CallActivityOnCreate on the MainLauncher activity, as
// Android does when the app's icon is tapped.
using Android.OS;

namespace Android.App
{
    public partial class Instrumentation
    {
        public void CallActivityOnCreate(Activity activity, Bundle icicle)
        {
            activity.PerformCreate(icicle);
        }
    }

    public partial class Activity
    {
        internal void PerformCreate(Bundle icicle)
        {
            OnCreate(icicle);
        }
    }
}
