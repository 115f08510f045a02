// Stand-in for System.Json (not served on NuGet): the JsonValue/JsonObject members the app uses,
// written out through System.Text.Json.
using System.Collections.Generic;

namespace System.Json
{
    public abstract partial class JsonValue
    {
        internal abstract System.Text.Json.Nodes.JsonNode ToNode();

        public static implicit operator JsonValue(string value)
        {
            return new JsonPrimitive(value);
        }

        public override string ToString()
        {
            var node = ToNode();
            return node == null ? "null" : node.ToJsonString();
        }
    }
}
