// Stand-in for SimpleJSON: JSONNode (Parse, this[key], Value), handing on to System.Text.Json.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonNode node;   // null: a missing key, or a JSON null

        JSONNode(JsonNode node) { this.node = node; }

        public static JSONNode Parse(string json)
        {
            var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            return new JSONNode(JsonNode.Parse(json, null, options));
        }

        public JSONNode this[string key]
        {
            get { JsonNode v = null; (node as JsonObject)?.TryGetPropertyValue(key, out v); return new JSONNode(v); }
        }

        // The string itself, a number or bool as its text, "" for a missing node.
        public string Value
        {
            get
            {
                if (node == null) return "";
                string s;
                if (node is JsonValue v && v.TryGetValue(out s)) return s;
                return node.ToJsonString();
            }
        }
    }
}
