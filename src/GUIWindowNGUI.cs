/*
 * Wraps one NGUI window, named by its enum value, as a GUIWindow with an empty rectangle, so
 * opening or closing this window opens or closes that NGUI window.
 */
using UnityEngine;

public class GUIWindowNGUI : GUIWindow
{
	public GUIWindowNGUI(EnumNGUIWindow _nguiEnum) : base(_nguiEnum.ToString(), default(Rect))
	{
		this.nguiEnum = _nguiEnum;
	}

	public GUIWindowNGUI(EnumNGUIWindow _nguiEnum, bool _bDrawBackground) : base(_nguiEnum.ToString(), default(Rect), _bDrawBackground)
	{
		this.nguiEnum = _nguiEnum;
	}

	public override void OnOpen()
	{
		this.nguiWindowManager.Open(this.nguiEnum);
	}

	public override void OnClose()
	{
		base.OnClose();
		this.nguiWindowManager.Close(this.nguiEnum);
	}

	protected EnumNGUIWindow nguiEnum;
}
