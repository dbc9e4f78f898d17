/*
 * A GUI part that Show turns on and kGuiPart's Hide turns off.
 */
using System;

[Serializable]
public class EventGUI : kGuiPart
{
	public virtual void Show()
	{
		enabled = true;
	}
}
