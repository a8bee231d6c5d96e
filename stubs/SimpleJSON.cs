// Stand-in for the SimpleJSON parser: JSON.Parse hands the text to System.Text.Json and wraps the
// result in JSONNode. A missing key or index gives a node that reads as "" and false.
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text))
				return new JSONNode(doc.RootElement.Clone(), true);
		}
	}

	public class JSONNode
	{
		readonly JsonElement element;
		readonly bool exists;

		internal JSONNode(JsonElement element, bool exists)
		{
			this.element = element;
			this.exists = exists;
		}

		static JSONNode Missing
		{
			get { return new JSONNode(default(JsonElement), false); }
		}

		public JSONNode this[string key]
		{
			get
			{
				JsonElement child;
				if (exists && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out child))
					return new JSONNode(child, true);
				return Missing;
			}
		}

		public JSONNode this[int index]
		{
			get
			{
				if (exists && element.ValueKind == JsonValueKind.Array && index >= 0 && index < element.GetArrayLength())
					return new JSONNode(element[index], true);
				return Missing;
			}
		}

		public int Count
		{
			get { return exists && element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : 0; }
		}

		// A string's text, a number or true/false as written, an object or array as JSON; "" when missing or null.
		string Value
		{
			get
			{
				if (!exists) return string.Empty;
				switch (element.ValueKind)
				{
					case JsonValueKind.String: return element.GetString();
					case JsonValueKind.Null: return string.Empty;
					default: return element.GetRawText();
				}
			}
		}

		bool AsBool
		{
			get
			{
				if (!exists) return false;
				if (element.ValueKind == JsonValueKind.True) return true;
				bool b;
				return element.ValueKind == JsonValueKind.String && bool.TryParse(element.GetString(), out b) && b;
			}
		}

		public static implicit operator string(JSONNode node)
		{
			return (object)node == null ? null : node.Value;
		}

		public static implicit operator bool(JSONNode node)
		{
			return (object)node != null && node.AsBool;
		}

		public static bool operator ==(JSONNode node, string s)
		{
			return (string)node == s;
		}

		public static bool operator !=(JSONNode node, string s)
		{
			return (string)node != s;
		}

		public override bool Equals(object obj)
		{
			return ReferenceEquals(this, obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return Value;
		}
	}
}
