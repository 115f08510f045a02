/*
 * Reads big-endian binary values from a Stream, matching the layout WriteExtensions writes. Each
 * multi-byte reader fills a buffer of exact size, reverses it and decodes it with BitConverter.
 * Strings are zero-terminated UTF-8, dates are whole seconds from the epoch fixed in ReadDateTime,
 * and time spans are raw ticks.
 */
using System; using System.IO; using System.Text;

namespace DalviLia.Framework.IO
{
    public static class ReadExtensions
    {
        public static byte ReadUInt8(this Stream stream)
        {
            // At end of stream ReadByte returns -1, which this cast yields as 255; no exception is
            // raised.
            return (byte)stream.ReadByte();
        }

        public static ushort ReadUInt16(this Stream stream)
        {
            byte[] value = new byte[2];
            stream.ReadExactly(value, 0, value.Length);
            // The stream holds the most significant byte first, so reversing turns bytes 00 01
            // into 01 00, which BitConverter decodes as 1 on little-endian hardware.
            Array.Reverse(value);

            return BitConverter.ToUInt16(value, 0);
        }

        public static uint ReadUInt32(this Stream stream)
        {
            byte[] value = new byte[4];
            stream.ReadExactly(value, 0, value.Length);
            Array.Reverse(value);

            return BitConverter.ToUInt32(value, 0);
        }

        public static ulong ReadUInt64(this Stream stream)
        {
            byte[] value = new byte[8];
            stream.ReadExactly(value, 0, value.Length);
            Array.Reverse(value);

            return BitConverter.ToUInt64(value, 0);
        }

        public static sbyte ReadInt8(this Stream stream)
        {
            return (sbyte)stream.ReadByte();
        }

        public static short ReadInt16(this Stream stream)
        {
            byte[] value = new byte[2];
            stream.ReadExactly(value, 0, value.Length);
            Array.Reverse(value);

            return BitConverter.ToInt16(value, 0);
        }

        public static int ReadInt32(this Stream stream)
        {
            byte[] value = new byte[4];
            stream.ReadExactly(value, 0, value.Length);
            Array.Reverse(value);

            return BitConverter.ToInt32(value, 0);
        }

        public static long ReadInt64(this Stream stream)
        {
            byte[] value = new byte[8];
            stream.ReadExactly(value, 0, value.Length);
            Array.Reverse(value);

            return BitConverter.ToInt64(value, 0);
        }

        public static float ReadSingle(this Stream stream)
        {
            byte[] value = new byte[4];
            stream.ReadExactly(value, 0, value.Length);
            Array.Reverse(value);

            return BitConverter.ToSingle(value, 0);
        }

        public static double ReadDouble(this Stream stream)
        {
            byte[] value = new byte[8];
            stream.ReadExactly(value, 0, value.Length);
            Array.Reverse(value);

            return BitConverter.ToDouble(value, 0);
        }

        public static DateTime ReadDateTime(this Stream stream)
        {
            // The stored count is whole seconds, so 86400 gives one day after the epoch.
            return new DateTime(1904, 1, 1).AddSeconds(ReadInt64(stream));
        }

        public static TimeSpan ReadTimeSpan(this Stream stream)
        {
            // The value is counted in 100 ns ticks, so 10000000 is one second.
            return new TimeSpan(ReadInt64(stream));
        }

        public static bool ReadBoolean(this Stream stream)
        {
            return ReadUInt8(stream) != 0;
        }

        public static string ReadString(this Stream stream)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                int value;
                while ((value = stream.ReadByte()) != 0)
                {
                    // A value of -1 from ReadByte means the stream ended before the terminating
                    // zero byte was found.
                    if (value < 0) throw new EndOfStreamException();
                    buffer.WriteByte((byte)value);
                }

                // GetBuffer can be longer than the data written, so only buffer.Length bytes are
                // decoded. The zero terminator has been consumed but is not part of the string.
                return Encoding.UTF8.GetString(buffer.GetBuffer(), 0, (int)buffer.Length);
            }
        }

        public static Guid ReadGuid(this Stream stream)
        {
            byte[] value = new byte[16];
            // Guid bytes are passed on as read, without reversal, which matches the byte order
            // WriteGuid writes.
            stream.ReadExactly(value, 0, value.Length);

            return new Guid(value);
        }
    }
}
