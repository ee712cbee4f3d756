// Stand-in for the SimpleJSON parser the game bundled (namespace SimpleJSONWidow): JSON.Parse and a
// JSONNode with the indexers the game reads, handing on to the framework's System.Text.Json.
using System.Collections;
using System.Text.Json;

namespace SimpleJSONWidow
{
    public class JSONNode
    {
        readonly JsonElement e;
        readonly bool exists;

        internal JSONNode(JsonElement e, bool exists) { this.e = e; this.exists = exists; }

        public JSONNode this[string key]
        {
            get
            {
                JsonElement v;
                return exists && e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out v) ? new JSONNode(v, true) : new JSONNode(default(JsonElement), false);
            }
        }

        /// <summary>An array's element, or an object's value in the order of its keys.</summary>
        public JSONNode this[int index]
        {
            get
            {
                int i = 0;
                if (exists && e.ValueKind == JsonValueKind.Array)
                    foreach (JsonElement v in e.EnumerateArray()) { if (i++ == index) return new JSONNode(v, true); }
                if (exists && e.ValueKind == JsonValueKind.Object)
                    foreach (JsonProperty p in e.EnumerateObject()) { if (i++ == index) return new JSONNode(p.Value, true); }
                return new JSONNode(default(JsonElement), false);
            }
        }

        public int Count
        {
            get
            {
                if (!exists) return 0;
                if (e.ValueKind == JsonValueKind.Array) return e.GetArrayLength();
                int n = 0;
                if (e.ValueKind == JsonValueKind.Object) foreach (JsonProperty p in e.EnumerateObject()) n++;
                return n;
            }
        }

        public ArrayList GetKeys()
        {
            ArrayList keys = new ArrayList();
            if (exists && e.ValueKind == JsonValueKind.Object)
                foreach (JsonProperty p in e.EnumerateObject()) keys.Add(p.Name);
            return keys;
        }

        /// <summary>
        /// This conversion is explicit here, so it needs a cast; SimpleJSON's conversion to string
        /// is implicit.
        /// </summary>
        public static explicit operator string(JSONNode n)
        {
            if (n == null || !n.exists) return null;
            return n.e.ValueKind == JsonValueKind.String ? n.e.GetString() : n.e.GetRawText();
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            using (JsonDocument d = JsonDocument.Parse(text)) return new JSONNode(d.RootElement.Clone(), true);
        }
    }
}
