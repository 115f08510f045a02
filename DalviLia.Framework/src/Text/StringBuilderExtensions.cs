/*
 * Appends integers and fixed-point decimals to a StringBuilder by writing each digit in place,
 * with no numeric formatting through ToString. The unsigned overload does the digit work. The
 * signed overload and the double overload add a minus sign or split the value first, then call the
 * unsigned one.
 */
namespace DalviLia.Framework.Text {
    using System;
    using System.Text;

    public static class StringBuilderExtensions {
        /// <summary>
        /// Digit characters indexed by remainder, which lets bases up to 16 be written.
        /// </summary>
        private static readonly char[] digits = new char[] {
            '0', '1', '2', '3', '4', '5', '6', '7',
            '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'
        };


        public static StringBuilder Concat(this StringBuilder stringBuilder, ulong value, uint baseValue, int padding) {
            int length = 0, totalLength;

            // Counts the digits; a value of zero counts as 0 here and is raised to 1 below.
            for (var i = value; i != 0; i /= baseValue) {
                length++;
            }

            // Example: value 42 in base 10 with padding 4 gives length 4, so 0000 is appended and
            // then filled from the right to read 0042.
            length = Math.Max(Math.Max(length, 1), padding);
            totalLength = stringBuilder.Length;
            stringBuilder.Append('0', length);

            // Writes from the last position back to where the builder previously ended, least
            // significant digit first.
            for (var i = stringBuilder.Length - 1; i >= totalLength; i--) {
                stringBuilder[i] = digits[value % baseValue];
                value /= baseValue;
            }

            return stringBuilder;
        }


        public static StringBuilder Concat(this StringBuilder stringBuilder, long value, uint baseValue, int padding) {
            // The sign is written before any padding, so -5 with padding 3 appends -005.
            if (value < 0) {
                stringBuilder.Append('-');
            }

            Concat(stringBuilder, (ulong)Math.Abs(value), baseValue, padding);
            return stringBuilder;
        }


        public static StringBuilder Concat(this StringBuilder stringBuilder, double value, int digits, int padding) {
            double trunc, fracti;
            ulong truncValue, fractiValue;

            // Rounds once, on the absolute value, so a carry moves into the whole part: 0.999 with
            // 2 digits becomes 1.00, not a three-digit fraction.
            trunc = Math.Round(Math.Abs(value), digits);
            truncValue = (ulong)trunc;
            fracti = trunc - truncValue;

            for (var i = 0; i < digits; i++) {
                fracti *= 10;
            }

            // Example: 1.05 with 2 digits gives truncValue 1 and fracti of about
            // 5.000000000000004, which rounds to 5.
            fractiValue = (ulong)Math.Round(fracti);

            if (value < 0) {
                // No sign is written when the rounded value is zero, so -0.001 with 2 digits
                // appends 0.00.
                if (truncValue != 0 || fractiValue != 0) {
                    stringBuilder.Append('-');
                }
            }

            Concat(stringBuilder, truncValue, 10u, padding);

            if (digits > 0) {
                stringBuilder.Append('.');
                // Pads the fraction to the digit count so its leading zeros are kept: the 5 from
                // 1.05 is written as 05.
                Concat(stringBuilder, fractiValue, 10u, digits);
            }

            return stringBuilder;
        }
    }
}
