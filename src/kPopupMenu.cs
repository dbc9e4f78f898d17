/*
 * A popup menu with no behaviour beyond kGuiPart's Hide.
 */
using System;

[Serializable]
public class kPopupMenu : kGuiPart
{
}
