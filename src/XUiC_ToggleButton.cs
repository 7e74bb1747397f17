/// <summary>
/// A button that is on or off: a press on its button view flips the value and tells the listeners
/// of OnValueChanged; setting Value from code tells no one.
/// </summary>
public class XUiC_ToggleButton : XUiController
{
	private XUiV_Button button;

	private XUiV_Label label;

	private bool value;

	public event XUiEvent_ToggleButtonValueChanged OnValueChanged;

	public bool Value
	{
		get
		{
			return this.value;
		}
		set
		{
			this.value = value;
			if (this.button != null)
			{
				this.button.Selected = value;
			}
		}
	}

	public string Label
	{
		get
		{
			return this.label != null ? this.label.Text : string.Empty;
		}
		set
		{
			if (this.label != null)
			{
				this.label.Text = value;
			}
		}
	}

	public override void Init()
	{
		base.Init();
		this.button = this.viewComponent as XUiV_Button ?? XUiC_SimpleButton.FindView<XUiV_Button>(this);
		this.label = XUiC_SimpleButton.FindView<XUiV_Label>(this);
		if (this.button != null)
		{
			this.button.Selected = this.value;
			this.button.Controller.OnPress += this.Button_OnPress;
		}
	}

	private void Button_OnPress(XUiController _sender, OnPressEventArgs _e)
	{
		if (this.button.Enabled)
		{
			this.Value = !this.value;
			if (this.OnValueChanged != null)
			{
				this.OnValueChanged(this, this.value);
			}
		}
	}
}
