// Stand-in for Boomlagoon JSON: JSONObject hands on to System.Text.Json.
using System.Text.Json;

namespace Boomlagoon.JSON
{
    public class JSONObject
    {
        private JsonElement root;

        public static JSONObject Parse(string text) => new JSONObject { root = JsonDocument.Parse(text).RootElement };

        public string GetString(string key) => root.GetProperty(key).GetString();
    }
}
