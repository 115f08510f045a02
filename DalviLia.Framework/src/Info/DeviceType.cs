/*
 * Device form factor reported by DeviceInfo.Type, stored as a byte.
 */
namespace DalviLia.Framework.Info {
    public enum DeviceType : byte {
        Phone, Tablet
    }
}
