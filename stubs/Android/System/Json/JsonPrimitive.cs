// Stand-in for System.Json (not served on NuGet): the JsonValue/JsonObject members the app uses,
// written out through System.Text.Json.
using System.Collections.Generic;

namespace System.Json
{
    public partial class JsonPrimitive : JsonValue
    {
        private readonly string value;

        public JsonPrimitive(string value) { this.value = value; }

        internal override System.Text.Json.Nodes.JsonNode ToNode()
        {
            return value == null ? null : System.Text.Json.Nodes.JsonValue.Create(value);
        }
    }
}
