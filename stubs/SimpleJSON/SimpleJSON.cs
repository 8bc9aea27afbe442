// Replacement for the SimpleJSON library (an outside library not served as a package): only the
// members the project calls, handing on to System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string json)
		{
			return JSONNode.Wrap(JsonNode.Parse(json));
		}
	}

	public class JSONNode
	{
		protected JsonNode node;

		protected JSONNode(JsonNode node)
		{
			this.node = node;
		}

		internal static JSONNode Wrap(JsonNode node)
		{
			return node == null ? null : new JSONNode(node);
		}

		/// <summary>A missing key gives null.</summary>
		public JSONNode this[string key] { get { return Wrap((node as JsonObject)?[key]); } }
		public JSONNode this[int index] { get { return Wrap(node.AsArray()[index]); } }
		public int Count { get { return node is JsonArray a ? a.Count : node is JsonObject o ? o.Count : 0; } }

		/// <summary>The text of a string value, else the JSON text.</summary>
		public string Value { get { return node is JsonValue v && v.TryGetValue(out string s) ? s : node.ToJsonString(); } }
		public int AsInt { get { return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? (int)d : 0; } }
		public bool AsBool { get { return bool.TryParse(Value, out var b) ? b : AsInt != 0; } }
		public JSONObject AsObject { get { return node is JsonObject ? new JSONObject(node) : null; } }

		public override string ToString()
		{
			return node.ToJsonString();
		}
	}

	public class JSONObject : JSONNode
	{
		internal JSONObject(JsonNode node) : base(node)
		{
		}

		public List<string> GetKeys()
		{
			return ((JsonObject)node).Select(pair => pair.Key).ToList();
		}
	}
}
