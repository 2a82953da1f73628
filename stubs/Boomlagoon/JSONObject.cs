// Stand-in for Boomlagoon.JSON's JSONObject: a parsed JSON object read through System.Text.Json.
// Like Boomlagoon's, Parse gives null for empty text or text that is not a JSON object; GetString gives null and
// GetNumber 0 for a key that is absent or holds another kind of value.
using System.Text.Json;

namespace Boomlagoon.JSON
{
    public class JSONObject
    {
        private readonly JsonElement root;

        private JSONObject(JsonElement root) { this.root = root; }

        public static JSONObject Parse(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString)) return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(jsonString))
                    return doc.RootElement.ValueKind == JsonValueKind.Object ? new JSONObject(doc.RootElement.Clone()) : null;
            }
            catch (JsonException) { return null; }
        }

        public string GetString(string key)
        {
            JsonElement e;
            return root.TryGetProperty(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : null;
        }

        public double GetNumber(string key)
        {
            JsonElement e;
            return root.TryGetProperty(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetDouble() : 0;
        }

        public override string ToString() { return root.GetRawText(); }
    }
}
