/*
 * Passes this window's open and close on to the keypad NGUI window and does nothing else.
 */
using UnityEngine;

public class GUIWindowKeypad : GUIWindow
{
	public GUIWindowKeypad(GameManager _gm) : base(ID, 0, 0, false)
	{
	}

	public static string ID = typeof(GUIWindowKeypad).Name;

	public override void OnOpen()
	{
		this.nguiWindowManager.Open(EnumNGUIWindow.Keypad);
	}

	public override void OnClose()
	{
		base.OnClose();
		this.nguiWindowManager.Close(EnumNGUIWindow.Keypad);
	}
}
