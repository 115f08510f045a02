// Stand-in for Android's android.util.DisplayMetrics.
namespace Android.Util
{
    public partial class DisplayMetrics
    {
        public int WidthPixels;
        public int HeightPixels;
        public int DensityDpi;
    }
}
