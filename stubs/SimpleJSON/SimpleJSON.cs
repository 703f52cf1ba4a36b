// Stand-in for the SimpleJSON plug-in (not served by any registry): JSON.Parse and the node members that
// LorbeTo calls (int and string indexers, Count, the string value), handing on to Newtonsoft.Json.
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JToken token;
		public JSONNode(JToken token) { this.token = token; }

		public JSONNode this[int i] { get { return new JSONNode(token is JArray a && i < a.Count ? a[i] : null); } }
		public JSONNode this[string key] { get { return new JSONNode(token is JObject o ? o[key] : null); } }
		public int Count { get { return token is JContainer c ? c.Count : 0; } }
		public string Value { get { return token == null || token.Type == JTokenType.Null ? "" : token is JValue v ? System.Convert.ToString(v.Value, System.Globalization.CultureInfo.InvariantCulture) : token.ToString(); } }

		public static implicit operator string(JSONNode n) { return n == null ? null : n.Value; }
		public override string ToString() { return Value; }
	}

	public static class JSON
	{
		public static JSONNode Parse(string text) { return new JSONNode(JToken.Parse(text)); }
	}
}
