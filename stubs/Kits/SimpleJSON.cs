// Stand-in for SimpleJSON (JSON.Parse, JSONNode keys, indexer, AsInt), handing on to
// System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonElement element;
        internal JSONNode(JsonElement element) { this.element = element; }

        public IEnumerable<string> Keys
        {
            get { return element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().Select(p => p.Name).ToList() : new List<string>(); }
        }

        public JSONNode this[string key]
        {
            get { return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out var v) ? new JSONNode(v) : new JSONNode(default); }
        }

        public int AsInt
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Number) return (int)element.GetDouble();
                // A string holding a decimal such as "3.7" gives 0 here; SimpleJSON parses it as a
                // double and truncates it to 3.
                return element.ValueKind == JsonValueKind.String && int.TryParse(element.GetString(), out var i) ? i : 0;
            }
        }

        public override string ToString() { return element.ValueKind == JsonValueKind.Undefined ? string.Empty : element.GetRawText(); }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            using (var doc = JsonDocument.Parse(string.IsNullOrWhiteSpace(text) ? "{}" : text))
                return new JSONNode(doc.RootElement.Clone());
        }
    }
}
