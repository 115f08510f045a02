/*
 * Contract for game components that restore their state from a Box and produce a Box to save.
 */
namespace DalviLia.Framework.IO {
    public interface ISerializableGameComponent {
        void Load(Box box);
        Box Save();
    }
}
