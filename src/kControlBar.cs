/*
 * A GUI part whose Show coroutine turns it on only when stepped.
 */
using System;
using System.Collections;

[Serializable]
public class kControlBar : kGuiPart
{
	public virtual IEnumerator Show()
	{
		enabled = true;
		yield break;
	}
}
