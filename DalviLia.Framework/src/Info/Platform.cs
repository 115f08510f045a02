/*
 * Operating system families, stored as a byte; DeviceInfo always sets Android.
 */
namespace DalviLia.Framework.Info {
    public enum Platform : byte {
        Windows, iOS, Android
    }
}
