/*
 * A help page with no behaviour beyond kGuiPart's Hide.
 */
using System;

[Serializable]
public class kHelpPage : kGuiPart
{
}
