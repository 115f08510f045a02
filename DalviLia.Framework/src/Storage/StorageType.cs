/*
 * Storage location kinds: Local, Roaming or Temporary.
 */
namespace DalviLia.Framework.Storage {
    public enum StorageType {
        Local, Roaming, Temporary
    }
}
