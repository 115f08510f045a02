/*
 * Writes values to a Stream in the layout ReadExtensions reads. Multi-byte numbers are converted
 * with BitConverter and reversed to big-endian before writing. Strings are UTF-8 followed by a
 * zero terminator, and dates, time spans and GUIDs use the same encodings as the matching readers.
 */
using System; using System.IO; using System.Text;

namespace DalviLia.Framework.IO
{
    public static class WriteExtensions
    {
        public static void WriteUInt8(this Stream stream, byte value)
        {
            stream.WriteByte(value);
        }

        public static void WriteUInt16(this Stream stream, ushort value)
        {
            byte[] values = BitConverter.GetBytes(value);
            // Reversing puts the most significant byte first, so on little-endian hardware the
            // value 1 is written as 00 01.
            Array.Reverse(values);
            stream.Write(values, 0, values.Length);
        }

        public static void WriteUInt32(this Stream stream, uint value)
        {
            byte[] values = BitConverter.GetBytes(value);
            Array.Reverse(values);
            stream.Write(values, 0, values.Length);
        }

        public static void WriteUInt64(this Stream stream, ulong value)
        {
            byte[] values = BitConverter.GetBytes(value);
            Array.Reverse(values);
            stream.Write(values, 0, values.Length);
        }

        public static void WriteInt8(this Stream stream, sbyte value)
        {
            stream.WriteByte((byte)value);
        }

        public static void WriteInt16(this Stream stream, short value)
        {
            byte[] values = BitConverter.GetBytes(value);
            Array.Reverse(values);
            stream.Write(values, 0, values.Length);
        }

        public static void WriteInt32(this Stream stream, int value)
        {
            byte[] values = BitConverter.GetBytes(value);
            Array.Reverse(values);
            stream.Write(values, 0, values.Length);
        }

        public static void WriteInt64(this Stream stream, long value)
        {
            byte[] values = BitConverter.GetBytes(value);
            Array.Reverse(values);
            stream.Write(values, 0, values.Length);
        }

        public static void WriteSingle(this Stream stream, float value)
        {
            byte[] values = BitConverter.GetBytes(value);
            Array.Reverse(values);
            stream.Write(values, 0, values.Length);
        }

        public static void WriteDouble(this Stream stream, double value)
        {
            byte[] values = BitConverter.GetBytes(value);
            Array.Reverse(values);
            stream.Write(values, 0, values.Length);
        }

        public static void WriteDateTime(this Stream stream, DateTime value)
        {
            // Only whole seconds are kept, because the cast truncates TotalSeconds; a time 1.9 s
            // after the epoch is written as 1.
            WriteInt64(stream, (long)(value - new DateTime(1904, 1, 1)).TotalSeconds);
        }

        public static void WriteTimeSpan(this Stream stream, TimeSpan value)
        {
            // Ticks are stored as they are, so a round trip through ReadTimeSpan keeps full
            // precision.
            WriteInt64(stream, value.Ticks);
        }

        public static void WriteBoolean(this Stream stream, bool value)
        {
            // BitConverter encodes a bool as a single byte, 1 or 0, so reversing leaves it
            // unchanged and ReadBoolean reads it back.
            byte[] values = BitConverter.GetBytes(value);
            Array.Reverse(values);
            stream.Write(values, 0, values.Length);
        }

        public static void WriteString(this Stream stream, string value)
        {
            // A null string is written as an empty one, which is just the terminator.
            byte[] values = Encoding.UTF8.GetBytes(value ?? "");
            stream.Write(values, 0, values.Length);
            // This zero byte ends the string for ReadString, so text that contains a zero
            // character is not read back whole.
            stream.WriteByte(0);
        }

        public static void WriteGuid(this Stream stream, Guid value)
        {
            // The bytes from ToByteArray are written without reversal, matching the Guid
            // constructor call in ReadGuid.
            stream.Write(value.ToByteArray(), 0, 16);
        }
    }
}
