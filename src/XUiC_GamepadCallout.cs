/*
 * Shows one controller-button hint: a button icon sprite plus a localized action label. Each
 * Update compares the current input style with the last one seen and switches the icon atlas when
 * it changes.
 */
using GUI_2;

public class XUiC_GamepadCallout : XUiController
{
	public override void Init()
	{
		base.Init();
		this.icon = (XUiV_Sprite)base.GetChildById("icon").ViewComponent;
		this.action = (XUiV_Label)base.GetChildById("action").ViewComponent;
		this.icon.UIAtlas = UIUtils.buttonIconAtlasName;
		this.action.ForcePositionUpdate = true;
	}

	public XUiV_Sprite icon { get; private set; }

	public XUiV_Label action { get; private set; }

	public void SetupCallout(UIUtils.ButtonIcon _icon, string _action)
	{
		this.icon.SpriteName = UIUtils.GetSpriteName(_icon);
		this.action.Text = Localization.Get(_action, string.Empty);
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		UIUtils.InputStyle inputStyle = UIUtils.GetInputStyle(base.xui.playerUI.playerInput);
		if (inputStyle != this.lastInputStyle)
		{
			this.lastInputStyle = inputStyle;
			this.icon.UIAtlas = UIUtils.GetButtonIconAtlasName(this.lastInputStyle);
		}
	}

	/// <summary>
	/// Starts at Count so the first Update that reads a real input style switches the atlas.
	/// </summary>
	private UIUtils.InputStyle lastInputStyle = UIUtils.InputStyle.Count;
}
