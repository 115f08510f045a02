// Stand-in for Android's Activity result codes (Xamarin's Android.App.Result).
namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1,
    }
}
