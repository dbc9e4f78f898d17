using System;
using UnityEngine;

public enum SenderType
{
	Anything
}

// The viewer's global switches.
public static class kGlobals
{
	public static bool texts = true;
	public static bool windowsVisible = true;
}

[Serializable]
public class kControl : MonoBehaviour
{
	public virtual void Awake()
	{
		k.control = this;
	}

	public virtual void SetTexts(bool visible, SenderType sender)
	{
		kGlobals.texts = visible;
	}

	// True once the host has handed in the external settings.
	public virtual bool HasExternalsBeenSet()
	{
		return kData.service != null;
	}
}
