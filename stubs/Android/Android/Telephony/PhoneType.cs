// Stand-in for Android's TelephonyManager.PHONE_TYPE_* constants (Xamarin's PhoneType).
namespace Android.Telephony
{
    public enum PhoneType
    {
        None = 0,
        Gsm = 1,
        Cdma = 2,
        Sip = 3,
    }
}
