// Stand-in for Android's android.os.Parcelable (a value an Intent can carry).
namespace Android.OS
{
    public partial interface IParcelable
    {
    }
}
