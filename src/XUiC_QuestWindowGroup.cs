/// <summary>
/// Coordinates the quest window group. Init finds the objectives, rewards and description windows,
/// and SetQuest passes the chosen quest entry to all three in that order. Opening the group also
/// opens the "questwindow" window if it is not already open. It then replaces the gamepad menu
/// callouts with an abandon-quest prompt and a back prompt, and selects the "quests" entry in that
/// window's selector when one exists. Closing disables the menu callouts and closes "questwindow"
/// if it is open, and Update only defers to the base.
/// </summary>
public class XUiC_QuestWindowGroup : XUiController
{
    private XUiC_QuestObjectivesWindow objectivesWindow;

    private XUiC_QuestRewardsWindow rewardsWindow;

    private XUiC_QuestDescriptionWindow descriptionWindow;

    public override void Init()
    {
        base.Init();
        objectivesWindow = GetChildByType<XUiC_QuestObjectivesWindow>();
        rewardsWindow = GetChildByType<XUiC_QuestRewardsWindow>();
        descriptionWindow = GetChildByType<XUiC_QuestDescriptionWindow>();
    }

    public void SetQuest(XUiC_QuestEntry q)
    {
        objectivesWindow.SetQuest(q);
        rewardsWindow.SetQuest(q);
        descriptionWindow.SetQuest(q);
    }

    public override void Update(float _dt)
    {
        base.Update(_dt);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        if (!xui.playerUI.windowManager.IsWindowOpen("questwindow"))
        {
            xui.playerUI.windowManager.Open("questwindow", false, false, true);
        }
        xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu);
        xui.calloutWindow.AddCallout(GUI_2.UIUtils.ButtonIcon.FaceButtonSouth, "xuiAbandonQuest", XUiC_GamepadCalloutWindow.CalloutType.Menu);
        xui.calloutWindow.AddCallout(GUI_2.UIUtils.ButtonIcon.FaceButtonEast, "lblBack", XUiC_GamepadCalloutWindow.CalloutType.Menu);
        xui.calloutWindow.EnableCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu, 0f);
        XUiC_WindowSelector obj = xui.FindWindowGroupByName("questwindow").GetChildByType<XUiC_WindowSelector>();
        if (obj != null)
        {
            obj.SetSelected("quests");
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        xui.calloutWindow.DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu);
        if (xui.playerUI.windowManager.IsWindowOpen("questwindow"))
        {
            xui.playerUI.windowManager.Close("questwindow");
        }
    }
}
