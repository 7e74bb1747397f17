/// <summary>
/// Character sheet window group that asks for the backpack to open alongside it. On open it resets
/// the active buff list to its first entry, opens the window selector if needed, selects its
/// "character" tab and marks player equipment as open. On close it closes the selector and clears
/// that flag, skipping each step when the window or equipment is absent.
/// </summary>
public class XUiC_CharacterSheetWindowGroup : XUiController
{
	private XUiC_ActiveBuffList activeBuffList;

	public XUiC_CharacterSheetWindowGroup()
	{
	}

	public override void Init()
	{
		base.Init();
		this.activeBuffList = this.GetChildByType<XUiC_ActiveBuffList>();
	}

	public override bool OpenBackpackOnOpen()
	{
		return true;
	}

	public override void OnOpen()
	{
		base.OnOpen();
		if (this.activeBuffList != null)
		{
			this.activeBuffList.setFirstEntry = true;
		}
		if (!this.xui.playerUI.windowManager.IsWindowOpen(XUiC_WindowSelector.ID))
		{
			this.xui.playerUI.windowManager.Open(XUiC_WindowSelector.ID, false, false, true);
		}
		XUiC_WindowSelector windowSelector = this.xui.FindWindowGroupByName(XUiC_WindowSelector.ID).GetChildByType<XUiC_WindowSelector>();
		if (windowSelector != null)
		{
			windowSelector.SetSelected("character");
		}
		if (this.xui.PlayerEquipment != null)
		{
			this.xui.PlayerEquipment.IsOpen = true;
		}
	}

	public override void OnClose()
	{
		base.OnClose();
		if (this.xui.playerUI.windowManager.IsWindowOpen(XUiC_WindowSelector.ID))
		{
			this.xui.playerUI.windowManager.Close(XUiC_WindowSelector.ID);
		}
		if (this.xui.PlayerEquipment != null)
		{
			this.xui.PlayerEquipment.IsOpen = false;
		}
	}
}
