using System;
using UnityEngine;

public static class kScreen
{
	// The part of the screen that the viewer's bars leave free, in GUI coordinates.
	public static Rect rect;
}
