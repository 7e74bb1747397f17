/*
 * Creative menu window group that opens the backpack with it and, while open, keeps the shared
 * "windowpaging" window open with its selector on "creativeMenu".
 */
using UnityEngine;

public class XUiC_CreativeWindowGroup : XUiController
{
    private XUiC_LootWindow m_LootWindow;
    private XUiV_Label windowLabelCounter;

    private XUiC_WindowNonPagingHeader windowHeader;

    public override void Init()
    {
        base.Init();
    }

    public override bool OpenBackpackOnOpen()
    {
        return true;
    }

    public override void OnOpen()
    {
        base.OnOpen();
        // Opened only if it is not already open, so that it is not opened twice.
        if (!this.xui.playerUI.windowManager.IsWindowOpen("windowpaging"))
            this.xui.playerUI.windowManager.Open("windowpaging", false, false, true);

        XUiC_WindowSelector childByType = this.xui.FindWindowGroupByName("windowpaging").GetChildByType<XUiC_WindowSelector>();
        childByType.SetSelected("creativeMenu");
    }

    public override void OnClose()
    {
        base.OnClose();
        // Closes the paging window along with this group.
        if (this.xui.playerUI.windowManager.IsWindowOpen("windowpaging"))
            this.xui.playerUI.windowManager.Close("windowpaging");
    }
}
