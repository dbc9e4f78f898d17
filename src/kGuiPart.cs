using System;
using UnityEngine;

// A part of the viewer's GUI; hidden, it is turned off.
[Serializable]
public class kGuiPart : MonoBehaviour
{
	public virtual void Hide()
	{
		enabled = false;
	}
}
