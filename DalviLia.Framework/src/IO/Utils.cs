/*
 * Converts between four-character box type codes and their big-endian uint form. It also finds a
 * type's parameterless constructor, public or not, which is used to create registered box types.
 */
using System; using System.Reflection; using System.Text;

namespace DalviLia.Framework.IO
{
    public static class Utils
    {
        public static string ToASCII(this uint value)
        {
            byte[] buffer = BitConverter.GetBytes(value);
            Array.Reverse(buffer);
            return Encoding.UTF8.GetString(buffer, 0, buffer.Length);
        }

        public static uint ToUInt32(this string value)
        {
            byte[] buffer = Encoding.UTF8.GetBytes(value);
            Array.Reverse(buffer);
            return BitConverter.ToUInt32(buffer, 0);
        }

        public static ConstructorInfo GetDefaultConstructor(this Type type)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // The empty type array selects the parameterless constructor; the result is null when
            // the type has none.
            return type.GetConstructor(flags, null, new Type[0], null);
        }
    }
}
