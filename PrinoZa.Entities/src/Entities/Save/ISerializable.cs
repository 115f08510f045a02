/*
 * Contract for types that save and restore their state through binary streams.
 */
using System.IO;

namespace PrinoZa.Entities.Save
{
    public interface ISerializable
    {   
        void Serialize(BinaryWriter stream);
        void Deserialize(BinaryReader stream);
    }
}
