// Stand-in for System.Json (not served on NuGet): the JsonValue/JsonObject members the app uses,
// written out through System.Text.Json.
using System.Collections.Generic;

namespace System.Json
{
    public partial class JsonObject : JsonValue
    {
        private readonly List<KeyValuePair<string, JsonValue>> items = new List<KeyValuePair<string, JsonValue>>();

        public JsonObject(params KeyValuePair<string, JsonValue>[] items)
        {
            this.items.AddRange(items);
        }

        internal override System.Text.Json.Nodes.JsonNode ToNode()
        {
            var node = new System.Text.Json.Nodes.JsonObject();
            foreach (var item in items)
                node[item.Key] = item.Value == null ? null : item.Value.ToNode();
            return node;
        }
    }
}
