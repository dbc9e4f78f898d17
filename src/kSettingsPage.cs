/*
 * A settings page with no behaviour beyond kGuiPart's Hide.
 */
using System;

[Serializable]
public class kSettingsPage : kGuiPart
{
}
