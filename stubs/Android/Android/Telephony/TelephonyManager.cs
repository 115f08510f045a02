// Stand-in for Android's android.telephony.TelephonyManager.
namespace Android.Telephony
{
    public partial class TelephonyManager
    {
        /// <summary>
        /// Always None here; Android reports the device's actual radio type.
        /// </summary>
        public virtual PhoneType PhoneType { get { return PhoneType.None; } }
    }
}
