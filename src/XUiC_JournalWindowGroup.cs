/// <summary>
/// Coordinates the journal window group. On Init it finds the description window, and SetEntry
/// forwards each selected row to it. Opening the group also opens a companion window by name if it
/// is not already open, sets up the menu gamepad callouts and selects an entry in that window's
/// selector. Closing the group disables those callouts and closes the companion window.
/// </summary>
public class XUiC_JournalWindowGroup : XUiController {
    private XUiC_JournalEntryDescriptionWindow descriptionWindow;
    public XUiC_JournalWindowGroup() {
    }
    public override void Init() {
        base.Init();
        descriptionWindow = this.GetChildByType<XUiC_JournalEntryDescriptionWindow>();
    }
    public void SetEntry(XUiC_JournalEntry je) {
        descriptionWindow.SetJournal(je);
    }
    public override void Update(float _dt) {
        base.Update(_dt);
    }
    public override void OnOpen() {
        base.OnOpen();
        // The open-state check keeps an already open companion window from being opened twice, and
        // OnClose makes the same check before closing it.
        if (!xui.playerUI.windowManager.IsWindowOpen(A.US.ZZ(201293))) {
            xui.playerUI.windowManager.Open(A.US.ZZ(201293), false, false, true);
        }
        xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu);
        xui.calloutWindow.AddCallout(GUI_2.UIUtils.ButtonIcon.FaceButtonSouth, A.US.ZZ(265323), XUiC_GamepadCalloutWindow.CalloutType.Menu);
        xui.calloutWindow.AddCallout(GUI_2.UIUtils.ButtonIcon.FaceButtonEast, A.US.ZZ(265344), XUiC_GamepadCalloutWindow.CalloutType.Menu);
        xui.calloutWindow.EnableCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu, 0f);
        XUiC_WindowSelector windowSelector = xui.FindWindowGroupByName(A.US.ZZ(201293)).GetChildByType<XUiC_WindowSelector>();
        if (windowSelector != null) {
            windowSelector.SetSelected(A.US.ZZ(275136));
        }
    }
    public override void OnClose() {
        base.OnClose();
        xui.calloutWindow.DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu);
        if (xui.playerUI.windowManager.IsWindowOpen(A.US.ZZ(201293))) {
            xui.playerUI.windowManager.Close(A.US.ZZ(201293));
        }
    }
}
