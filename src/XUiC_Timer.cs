/// <summary>
/// Runs a countdown shown by a label and a fill sprite. SetTimer arms it with a duration and a
/// TimerEventData. Each Update then subtracts the frame time and redraws through UpdateTimer. At
/// zero it closes all windows, reopens one window if that window is not open, clears the pause
/// effects and the drag-and-drop menu flag, and fires the event data's handler. OnOpen hides the
/// soft cursor and shows a single cancel callout, and OnClose resets the display and disarms the
/// timer.
/// </summary>
public class XUiC_Timer : XUiController {
    private XUiV_Sprite timerSprite;
    private XUiV_Label timerLabel;
    private float fullTime;
    private float timeLeft;
    private TimerEventData eventData;

    public XUiC_Timer() {
    }

    public override void Init() {
        base.Init();
        timerSprite = GetChildById(A.US.ZZ(263840)).ViewComponent as XUiV_Sprite;
        timerLabel = GetChildById(A.US.ZZ(269629)).ViewComponent as XUiV_Label;
    }

    public override void OnOpen() {
        base.OnOpen();
        xui.playerUI.uiCamera.softCursor.SetCursorHidden(true);
        xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu);
        xui.calloutWindow.AddCallout(GUI_2.UIUtils.ButtonIcon.CancelButton, A.US.ZZ(289413),
            XUiC_GamepadCalloutWindow.CalloutType.Menu);
        xui.calloutWindow.EnableCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu, 0f);
    }

    public override void OnClose() {
        base.OnClose();
        timerLabel.Text = A.US.ZZ(95369);
        timerSprite.Fill = 1f;
        fullTime = 0f;
        xui.playerUI.uiCamera.softCursor.SetCursorHidden(false);
        xui.calloutWindow.DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType.Menu);
    }

    public void UpdateTimer(float _timeLeft, float _fillAmount) {
        timerLabel.Text = _timeLeft.ToCultureInvariantString(A.US.ZZ(95369));
        timerSprite.Fill = _fillAmount;
    }

    public override void Update(float _dt) {
        base.Update(_dt);
        // A fullTime of zero or less means disarmed, so nothing counts down until SetTimer sets a
        // positive duration.
        if (!(fullTime > 0f)) return;
        timeLeft -= _dt;
        // Fill falls from 1 toward 0; for example, fullTime 5 with 2 seconds left gives 0.4.
        float fillAmount = timeLeft / fullTime;
        UpdateTimer(timeLeft, fillAmount);
        if (!(timeLeft <= 0f)) return;
        timeLeft = 0f;
        // Zeroing fullTime makes later Updates return early, so the handler fires once for each
        // SetTimer call.
        fullTime = 0f;
        xui.playerUI.windowManager.CloseAllOpenWindows();
        if (!xui.playerUI.windowManager.IsWindowOpen(A.US.ZZ(265285)))
            xui.playerUI.windowManager.Open(A.US.ZZ(265285), false, false, true);
        GameManager.Instance.SetPauseWindowEffects(false);
        xui.dragAndDrop.InMenu = false;
        eventData.HandleEvent();
    }

    public void SetTimer(float _fullTime, TimerEventData _eventData) {
        fullTime = timeLeft = _fullTime;
        eventData = _eventData;
    }
}
