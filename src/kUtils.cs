/*
 * True for null, empty or white-space-only strings.
 */
using System;

public static class kUtils
{
	public static bool StringEmpty(string s)
	{
		return string.IsNullOrWhiteSpace(s);
	}
}
