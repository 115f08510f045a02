/*
 * Collects device facts once, in the static constructor, which runs on first access to any
 * property. Game.Activity must already be available at that point, because every value is read
 * from it or from Android build information.
 */
namespace DalviLia.Framework.Info {
    using Android.OS;
    using Android.Telephony;
    using Microsoft.Xna.Framework;
    using DalviLia.Framework.Forms;

    public static class DeviceInfo {
        public static string Device { get; private set; }
        public static DeviceType Type { get; private set; }
        public static Platform Platform { get; private set; }
        public static Size Resolution { get; private set; }


        static DeviceInfo() {
            var phone = Game.Activity.GetSystemService(Android.Content.Context.TelephonyService) as TelephonyManager;
            Platform = Platform.Android;
            // A device with no telephony service, or whose phone type is None, counts as a tablet;
            // every other device reports as a phone.
            Type = (phone == null || phone.PhoneType == PhoneType.None) ? Info.DeviceType.Tablet : Info.DeviceType.Phone;
            Resolution = new Size(Game.Activity.Resources.DisplayMetrics.WidthPixels, Game.Activity.Resources.DisplayMetrics.HeightPixels);
            Device = Build.Manufacturer + " " + Build.Model + " running " + Build.VERSION.Release;
        }
    }
}
