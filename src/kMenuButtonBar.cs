using System;
using UnityEngine;

[Serializable]
public class kMenuButtonBar : kGuiPart
{
	// The rect of the right-hand button, in GUI coordinates.
	public Rect rightTextureRect;

	public virtual void Awake()
	{
		k.menuButtonBar = this;
	}

	public virtual void Show()
	{
		enabled = true;
	}

	public virtual Rect GetRightTextureRect()
	{
		return rightTextureRect;
	}
}
