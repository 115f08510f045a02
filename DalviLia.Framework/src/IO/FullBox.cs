/*
 * Extends Box with a version field that is read and written as a big-endian 32-bit value, right
 * after the base box header and before any subclass data or sub-boxes.
 */
using System; using System.IO;

namespace DalviLia.Framework.IO
{
    public abstract class FullBox : Box
    {
        public uint Version { get; set; }

        protected FullBox(uint boxType, uint version)
            : base(boxType)
        {
            Version = version;
        }

        protected override void Read(Stream input)
        {
            base.Read(input);
            // Subclasses that override Read should call this base method first, so the version is
            // consumed before their own fields.
            Version = input.ReadUInt32();
        }

        protected override void Write(Stream output)
        {
            base.Write(output);
            output.WriteUInt32(Version);
        }
    }
}
