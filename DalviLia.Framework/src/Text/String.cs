/*
 * Mutable text object built on a StringBuilder, so numbers and text can be written into one
 * instance again and again. Every Concat appends and then raises Changed once. Every Replace
 * empties the builder directly and delegates to the matching Concat, so a replace also raises
 * Changed only once, after the new text is in place. All methods return the same instance, which
 * lets calls be chained.
 */
namespace DalviLia.Framework.Text {
    using System;
    using System.Text;

    public class String {
        public event EventHandler Changed;
        /// <summary>
        /// Read directly by the Graphics extensions through internal access; writing to it directly
        /// skips the Changed event.
        /// </summary>
        internal StringBuilder stringBuilder = new StringBuilder();


        public String Clear() {
            stringBuilder.Clear();
            RaiseChanged();
            return this;
        }


        public String Concat(long value, int padding) {
            // Always base 10, and padding adds leading zeros: value 7 with padding 3 appends 007.
            stringBuilder.Concat(value, 10u, padding);
            RaiseChanged();
            return this;
        }


        public String Concat(long value) {
            return Concat(value, 0);
        }


        public String Concat(double value) {
            // Zero digits rounds to a whole number with no decimal point, so 2.6 appends 3.
            stringBuilder.Concat(value, 0, 0);
            RaiseChanged();
            return this;
        }


        public String Concat(double value, int digits) {
            stringBuilder.Concat(value, digits, 0);
            RaiseChanged();
            return this;
        }


        public String Concat(char c) {
            stringBuilder.Append(c);
            RaiseChanged();
            return this;
        }

        public String Concat(string str) {
            stringBuilder.Append(str);
            RaiseChanged();
            return this;
        }


        public String Concat(string format, params object[] args) {
            stringBuilder.AppendFormat(format, args);
            RaiseChanged();
            return this;
        }


        public String Replace(long value, int padding) {
            // Clears the builder itself rather than calling Clear, so subscribers see one Changed
            // event instead of two.
            stringBuilder.Clear();
            return Concat(value, padding);
        }


        public String Replace(long value) {
            stringBuilder.Clear();
            return Concat(value);
        }


        public String Replace(double value) {
            stringBuilder.Clear();
            return Concat(value);
        }


        public String Replace(double value, int digits) {
            stringBuilder.Clear();
            return Concat(value, digits);
        }


        public String Replace(char c) {
            stringBuilder.Clear();
            return Concat(c);
        }


        public String Replace(string str) {
            stringBuilder.Clear();
            return Concat(str);
        }


        public String Replace(string format, params object[] args) {
            stringBuilder.Clear();
            return Concat(format, args);
        }


        private void RaiseChanged() {
            if (Changed != null) {
                Changed(this, EventArgs.Empty);
            }
        }


        public override string ToString() {
            return stringBuilder.ToString();
        }
    }
}
