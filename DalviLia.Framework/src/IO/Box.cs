using System; using System.Collections.Generic; using System.IO;

namespace DalviLia.Framework.IO
{
    /// <summary>
    /// Layout: a 32-bit big-endian length that includes the 8-byte header, a 32-bit type, the box's
    /// own fields, then child boxes until the length is used up.
    /// </summary>
    public abstract class Box
    {
        public long Length { get; private set; }
        public long Offset { get; private set; }
        public List<Box> SubBoxes { get; private set; }
        public uint Type { get; private set; }

        /// <summary>
        /// The registry is static and shared by every read on every thread.
        /// </summary>
        private static Dictionary<uint, Type> types = new Dictionary<uint, Type>();

        protected Box(uint boxType)
        {
            Type = boxType;
            SubBoxes = new List<Box>();
        }

        /// <summary>
        /// Registers a new type of box.
        /// </summary>
        /// <param name="boxtype">A reserved 32-bit integer identifier for the box.</param>
        /// <param name="type">An instance would this type of box would be created from.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="type"/> is <see langword="null"/>.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="type"/> is not derived from <see cref="Box"/>.</exception>
        /// <exception cref="System.ArgumentException">Type does not have a parameterless constructor.</exception>
        public static void RegisterType(uint boxtype, Type type)
        {
            if (type == null) throw new ArgumentNullException("type");
            if (!type.IsSubclassOf(typeof(Box))) throw new ArgumentException("Type is not derived from Box.", "type");
            if (type.GetDefaultConstructor() == null) throw new ArgumentException("Box does not have a default constructor.", "type");

            // Registering the same identifier again replaces the earlier type.
            types[boxtype] = type;
        }

        public static void UnregisterType(uint boxtype)
        {
            types.Remove(boxtype);
        }

        private static Box Create(uint boxtype)
        {
            Type type;

            // The constructor found may be non-public.
            if (types.TryGetValue(boxtype, out type)) return (Box)type.GetDefaultConstructor().Invoke(null);
            else throw new NotImplementedException("Not implemented box type '" + boxtype.ToASCII() + "'.");
        }

        public static Box ReadBox(Stream input)
        {
            long offset = input.Position;
            // The length counts the header, so a box holding nothing but its header has length 8.
            long length = input.ReadUInt32();
            // A length of zero means the box runs to the end of the stream.
            if (length == 0) length = input.Length - offset;
            uint boxtype = input.ReadUInt32();

            Box box = Create(boxtype);
            box.Offset = offset;
            box.Length = length;
            // The box's own fields are read before any children; whatever is left inside its
            // length is then parsed as sub boxes.
            box.Read(input);

            // Children are parsed until the position reaches this box's end.
            while (input.Position < box.Offset + box.Length)
            {
                box.SubBoxes.Add(ReadBox(input));
            }

            return box;
        }

        protected virtual void Read(Stream input) { }

        public void WriteBox(Stream output)
        {
            // First we write an empty Length because we don't know about it yet.
            Offset = output.Position;
            // This placeholder is overwritten once the real length is known.
            output.WriteUInt32(0);
            output.WriteUInt32(Type);
            Write(output);

            foreach (Box subBox in SubBoxes) subBox.WriteBox(output);
            // The length includes the header and all children, since Offset was taken before the
            // header was written.
            Length = output.Position - Offset;

            // Write the Length now that we have it, then jump to the end of the box.
            output.Seek(Offset, SeekOrigin.Begin);
            // The output must be seekable, and the length must fit in 32 bits.
            output.WriteUInt32((uint)Length);
            output.Seek(Offset + Length, SeekOrigin.Begin);
        }

        protected virtual void Write(Stream output) { }

        /// <summary>
        /// The string is converted with ToUInt32, so it is expected to be a four-character type
        /// code.
        /// </summary>
        public Box SelectSingleBox(string type)
        {
            return SelectSingleBox(type.ToUInt32());
        }

        public Box SelectSingleBox(uint type)
        {
            // Only direct children are searched. The first match in order is returned, or null if
            // there is none.
            for (int i = 0; i < SubBoxes.Count; i++)
            {
                if (SubBoxes[i].Type == type) return SubBoxes[i];
            }

            return null;
        }

        public List<Box> SelectBoxes(string type)
        {
            return SelectBoxes(type.ToUInt32());
        }

        public List<Box> SelectBoxes(uint type)
        {
            List<Box> boxes = new List<Box>();
            for (int i = 0; i < SubBoxes.Count; i++) 
            {
                if (SubBoxes[i].Type == type) boxes.Add(SubBoxes[i]);
            }

            return boxes;
        }

        public void RemoveBoxes(uint type)
        {
            for (int i = 0; i < SubBoxes.Count; i++)
            {
                // Decrementing i re-examines the element that shifts into the removed slot, so
                // adjacent matches are all removed.
                if (SubBoxes[i].Type == type) SubBoxes.RemoveAt(i--);
            }
        }
    }
}
