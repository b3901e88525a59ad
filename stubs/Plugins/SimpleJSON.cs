// Stand-in for SimpleJSON (open-source JSON reader for Unity): JSON.Parse gives a node tree read with
// System.Text.Json; missing keys/indices give an empty node (Value "", AsInt 0) as SimpleJSON does.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (JsonDocument doc = JsonDocument.Parse(aJSON, options))
                return JSONNode.Wrap(doc.RootElement.Clone());
        }
    }

    public class JSONNode
    {
        internal JsonElement? element;

        internal static JSONNode Wrap(JsonElement? e)
        {
            JSONNode node = e.HasValue && e.Value.ValueKind == JsonValueKind.Array ? new JSONArray() : new JSONNode();
            node.element = e;
            return node;
        }

        JsonValueKind Kind => element.HasValue ? element.Value.ValueKind : JsonValueKind.Undefined;

        public JSONNode this[int aIndex]
        {
            get
            {
                if (Kind == JsonValueKind.Array && aIndex >= 0 && aIndex < element.Value.GetArrayLength())
                    return Wrap(element.Value[aIndex]);
                return Wrap(null);
            }
        }

        public JSONNode this[string aKey]
        {
            get
            {
                JsonElement child;
                if (Kind == JsonValueKind.Object && element.Value.TryGetProperty(aKey, out child)) return Wrap(child);
                return Wrap(null);
            }
        }

        public int Count
        {
            get
            {
                if (Kind == JsonValueKind.Array) return element.Value.GetArrayLength();
                if (Kind == JsonValueKind.Object)
                {
                    int n = 0;
                    foreach (JsonProperty p in element.Value.EnumerateObject()) n++;
                    return n;
                }
                return 0;
            }
        }

        public string Value
        {
            get
            {
                switch (Kind)
                {
                    case JsonValueKind.String: return element.Value.GetString();
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False: return element.Value.GetRawText();
                    default: return "";
                }
            }
        }

        double Number
        {
            get
            {
                double v;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
            }
        }

        public float AsFloat => (float)Number;

        public int AsInt => (int)Number;

        /// <summary>
        /// A missing node gives null in this stub. SimpleJSON's placeholder for a missing key
        /// instead returns a new empty array and stores it under that key.
        /// </summary>
        public JSONArray AsArray => this as JSONArray;
    }

    /// <summary>
    /// This empty class only marks array nodes and has none of SimpleJSON's Add or Remove.
    /// </summary>
    public class JSONArray : JSONNode
    {
    }
}
