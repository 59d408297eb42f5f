// Stand-in for the MiniJSON helper: jsonEncode/jsonDecode between JSON text and Hashtable, ArrayList, string,
// number (decoded as double), bool and null. The parsing is System.Text.Json's.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Json;

/// <summary>
/// jsonEncode recurses through write: dictionaries become objects keyed by each key's ToString,
/// other enumerables become arrays, numbers and other IFormattable values are written in the
/// invariant culture, and anything else becomes a quoted ToString. str escapes quotes, backslashes
/// and control characters.
/// </summary>
public class MiniJSON
{
	/// The value of the JSON text; null for null, empty or invalid text.
	public static object jsonDecode(string json)
	{
		if (string.IsNullOrEmpty(json)) return null;
		try {
			using (JsonDocument d = JsonDocument.Parse(json)) return read(d.RootElement);
		} catch (JsonException) {
			return null;
		}
	}

	public static string jsonEncode(object json)
	{
		StringBuilder sb = new StringBuilder();
		write(sb, json);
		return sb.ToString();
	}

	static object read(JsonElement e)
	{
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			Hashtable h = new Hashtable();
			foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = read(p.Value);
			return h;
		case JsonValueKind.Array:
			ArrayList a = new ArrayList();
			foreach (JsonElement x in e.EnumerateArray()) a.Add(read(x));
			return a;
		case JsonValueKind.String: return e.GetString();
		case JsonValueKind.Number: return e.GetDouble();
		case JsonValueKind.True: return true;
		case JsonValueKind.False: return false;
		default: return null;
		}
	}

	static void write(StringBuilder sb, object o)
	{
		if (o == null) sb.Append("null");
		else if (o is bool) sb.Append((bool)o ? "true" : "false");
		else if (o is string || o is char || o is Enum) str(sb, o.ToString());
		else if (o is IDictionary) {
			sb.Append('{');
			bool first = true;
			foreach (DictionaryEntry e in (IDictionary)o) {
				if (!first) sb.Append(',');
				first = false;
				str(sb, e.Key.ToString());
				sb.Append(':');
				write(sb, e.Value);
			}
			sb.Append('}');
		} else if (o is IEnumerable) {
			sb.Append('[');
			bool first = true;
			foreach (object x in (IEnumerable)o) {
				if (!first) sb.Append(',');
				first = false;
				write(sb, x);
			}
			sb.Append(']');
		} else if (o is IFormattable) sb.Append(((IFormattable)o).ToString(null, CultureInfo.InvariantCulture));
		else str(sb, o.ToString());
	}

	static void str(StringBuilder sb, string s)
	{
		sb.Append('"');
		foreach (char c in s) {
			switch (c) {
			case '"': sb.Append("\\\""); break;
			case '\\': sb.Append("\\\\"); break;
			case '\n': sb.Append("\\n"); break;
			case '\r': sb.Append("\\r"); break;
			case '\t': sb.Append("\\t"); break;
			default:
				if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
				else sb.Append(c);
				break;
			}
		}
		sb.Append('"');
	}
}
