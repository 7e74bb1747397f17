/// <summary>
/// Shows a floating tooltip whose text decides whether it is visible. Init registers this
/// controller as xui.currentToolTip and finds its label, background and border. Setting ToolTip
/// pushes the text into the label and, when the text is not empty, moves the window near the mouse.
/// Each Update shows or hides the frame depending on whether the text is empty, and sizes the frame
/// around the label.
/// </summary>
public class XUiC_ToolTip : XUiController {
    public XUiV_Label label;
    private XUiV_Sprite background;
    private XUiV_Sprite border;
    private int lastWidth;
    private int lastHeight;
    private bool isShowing;
    private string toolTipText = string.Empty;

    public string ToolTip {
        get {
            return toolTipText;
        }
        set {
            // Returning on equal text means setting the same text again does not move the tooltip
            // back to the mouse.
            if (toolTipText == value)
                return;
            toolTipText = value;
            if (label == null || !(label.Label != null))
                return;
            // ResizeFreely lets the label take the text's natural size, and Update reads that size
            // to fit the frame.
            label.Label.overflowMethod = UILabel.Overflow.ResizeFreely;
            label.Text = toolTipText;
            if (!(value != string.Empty))
                return;
            label.ForcePositionUpdate = true;
            ViewComponent.Position = xui.GetMouseXUIPosition() + new Vector2i(0, -36);
        }
    }

    public Vector2i ToolTipPosition {
        get {
            return ViewComponent.Position;
        }
        set {
            ViewComponent.Position = value;
        }
    }

    public override void Init() {
        base.Init();
        xui.currentToolTip = this;
        label = (XUiV_Label)GetChildById(A.US.ZZ(278551)).ViewComponent;
        background = (XUiV_Sprite)GetChildById(A.US.ZZ(280449)).ViewComponent;
        border = (XUiV_Sprite)GetChildById(A.US.ZZ(280410)).ViewComponent;
        toolTipText = string.Empty;
    }

    public override void Update(float _dt) {
        if (toolTipText != string.Empty) {
            ((XUiV_Window)ViewComponent).Panel.alpha = 1f;
            background.IsVisible = true;
            border.IsVisible = true;
            // The border pads the label by 18 wide and 12 high, and the background sits 6 inside
            // it; for example, a 100x20 label gives a 118x32 border and a 112x26 background.
            border.Size = new Vector2i(label.Label.width + 18, label.Label.height + 12);
            background.Size = new Vector2i(border.Size.x - 6, border.Size.y - 6);
        } else {
            ((XUiV_Window)ViewComponent).Panel.alpha = 0f;
            background.IsVisible = false;
            border.IsVisible = false;
        }
        base.Update(_dt);
    }
}
