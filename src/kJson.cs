using System;
using LitJson;

public static class kJson
{
	// Takes off what would stop the parser around the JSON text: a byte-order mark, white space,
	// text before the first brace or after the last.
	public static string CleanJsonDataString(string s)
	{
		int start = s.IndexOf('{');
		int end = s.LastIndexOf('}');
		return (start < 0 || end < start) ? s.Trim('\uFEFF', ' ', '\t', '\r', '\n') : s.Substring(start, end - start + 1);
	}

	// A node's string value, "" for none.
	public static string JsonToString(JsonData node)
	{
		if (node == null) return string.Empty;
		return node.IsString ? (string)node : node.ToString();
	}
}
