using System.Collections.Generic;

/// <summary>
/// Compares JSONObjects by value, for the set operations of CastingDataTable.
/// </summary>
public class JsonObjectEquality : IEqualityComparer<JSONObject> {

	public bool Equals(JSONObject x, JSONObject y) {
		return object.Equals(x, y);
	}

	public int GetHashCode(JSONObject obj) {
		return obj.GetHashCode();
	}
}
