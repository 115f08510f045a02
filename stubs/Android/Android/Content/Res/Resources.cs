// Stand-in for Android's android.content.res.Resources: the display is 800x480 (landscape).
using Android.Util;

namespace Android.Content.Res
{
    public partial class Resources
    {
        public static Resources System { get; } = new Resources();

        public virtual DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { WidthPixels = 800, HeightPixels = 480, DensityDpi = 160 };
    }
}
