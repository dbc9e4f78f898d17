using System;
using LitJson;

// The external settings, handed in by the host that embeds the viewer.
public static class kData
{
	public static JsonData service;
}
