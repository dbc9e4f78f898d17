using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class kToolBar : kGuiPart
{
	// The toolbar's rect on screen, in GUI coordinates.
	public Rect rect;

	public virtual void Awake()
	{
		k.toolBar = this;
	}

	public virtual IEnumerator Show()
	{
		enabled = true;
		yield break;
	}

	public virtual Rect GetRect()
	{
		return rect;
	}
}
