using System;
using UnityEngine;

// The more screen; keeps the screen size that its layout uses.
[Serializable]
public class FakeApp : MonoBehaviour
{
	public int screenWidth;
	public int screenHeight;

	public virtual void SetScreenSize(int width, int height)
	{
		screenWidth = width;
		screenHeight = height;
	}
}
