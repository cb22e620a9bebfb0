// Stand-ins for SQLiteAsync (a SQLite connection class; src/ calls no member of it) and for the
// Facebook.MiniJSON namespace, which src/ only names in a using.

public class SQLiteAsync
{
}

namespace Facebook.MiniJSON
{
	// A namespace is only seen from another assembly when it holds a type.
	internal static class Json
	{
	}
}
