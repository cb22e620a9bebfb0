// Stand-in for the JSONObject JSON library: a JSON value with its type, number, string, items and
// keys. System.Text.Json does the reading; ToString writes compact JSON. Equal by value.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public float n;
	public string str;
	public bool b;
	/// <summary>An array's items, or an object's values in the order of keys.</summary>
	public List<JSONObject> list = new List<JSONObject>();
	public List<string> keys = new List<string>();

	public JSONObject() { }

	public JSONObject(int i)
	{
		type = Type.NUMBER;
		n = i;
	}

	public JSONObject(string json)
	{
		using (JsonDocument doc = JsonDocument.Parse(json)) Read(doc.RootElement);
	}

	void Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				foreach (var p in e.EnumerateObject()) AddField(p.Name, Of(p.Value));
				type = Type.OBJECT;
				break;
			case JsonValueKind.Array:
				foreach (var v in e.EnumerateArray()) Add(Of(v));
				type = Type.ARRAY;
				break;
			case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
			case JsonValueKind.Number: type = Type.NUMBER; n = e.GetSingle(); break;
			case JsonValueKind.True:
			case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
		}
	}

	static JSONObject Of(JsonElement e)
	{
		var o = new JSONObject();
		o.Read(e);
		return o;
	}

	/// <summary>Null when absent.</summary>
	public JSONObject this[string key]
	{
		get
		{
			int i = keys.IndexOf(key);
			return type == Type.OBJECT && i >= 0 ? list[i] : null;
		}
	}

	public JSONObject this[int index] { get { return list[index]; } }

	public bool HasField(string name) { return type == Type.OBJECT && keys.Contains(name); }
	public void AddField(string name, int value) { AddField(name, new JSONObject(value)); }
	public void AddField(string name, string value) { AddField(name, new JSONObject { type = Type.STRING, str = value }); }

	public void AddField(string name, JSONObject value)
	{
		type = Type.OBJECT;
		keys.Add(name);
		list.Add(value);
	}

	public void SetField(string name, JSONObject value)
	{
		int i = keys.IndexOf(name);
		if (i < 0) AddField(name, value);
		else list[i] = value;
	}

	public void Add(JSONObject value)
	{
		type = Type.ARRAY;
		list.Add(value);
	}

	public override string ToString()
	{
		switch (type)
		{
			case Type.STRING: return JsonSerializer.Serialize(str);
			case Type.NUMBER: return n.ToString("R", CultureInfo.InvariantCulture);
			case Type.BOOL: return b ? "true" : "false";
			case Type.ARRAY: return "[" + string.Join(",", list) + "]";
			case Type.OBJECT: return "{" + string.Join(",", keys.Select((k, i) => JsonSerializer.Serialize(k) + ":" + list[i])) + "}";
			default: return "null";
		}
	}

	public override bool Equals(object o) { return o is JSONObject j && j.ToString() == ToString(); }
	public override int GetHashCode() { return ToString().GetHashCode(); }

	/// <summary>False for null.</summary>
	public static implicit operator bool(JSONObject o) { return !(o is null); }
}
