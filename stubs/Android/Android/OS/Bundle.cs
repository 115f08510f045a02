// Stand-in for Android's android.os.Bundle: a string-keyed map of values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.OS
{
    public partial class Bundle
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal void Put(string key, object value) { values[key] = value; }

        public string GetString(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? value as string : null;
        }

        public bool ContainsKey(string key) { return values.ContainsKey(key); }

        public override string ToString()
        {
            // String arrays show their items; Java prints an array's type and hash.
            return "{" + string.Join(", ", values.Select(kv => kv.Key + "=" + (kv.Value is string[] ? string.Join(",", (string[])kv.Value) : kv.Value))) + "}";
        }
    }
}
