/*
 * Window group controller whose Init and OnClose only call the base.
 */
using UnityEngine;

public class RWGEditorWindowGroup : XUiController
{
	public RWGEditorWindowGroup()
	{
	}

	public override void Init()
	{
		base.Init();
	}

	public override void OnClose()
	{
		base.OnClose();
	}
}
