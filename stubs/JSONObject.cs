// Stand-in for JSONObject (namespace Defective.JSON), a JSON library of the Unity asset store: the members the game
// calls, with the parsing handed on to System.Text.Json.
using System.Text.Json;

namespace Defective.JSON
{
    public class JSONObject
    {
        readonly JsonElement? mElement;

        public JSONObject(string _text)
        {
            try { using (JsonDocument doc = JsonDocument.Parse(_text)) mElement = doc.RootElement.Clone(); }
            catch (JsonException) { mElement = null; }
        }

        JSONObject(JsonElement _element) { mElement = _element; }

        /// <summary>The field of that name, or null where absent.</summary>
        public JSONObject GetField(string _name)
        {
            if (mElement is JsonElement e && e.ValueKind == JsonValueKind.Object && e.TryGetProperty(_name, out JsonElement v)) return new JSONObject(v);
            return null;
        }

        /// <summary>The JSON text of the value: a string prints with its quotes.</summary>
        public override string ToString() { return mElement is JsonElement e ? e.GetRawText() : "null"; }
    }
}
