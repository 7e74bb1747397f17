/// <summary>
/// A button that is on or off: a press while it is enabled flips the value and tells the listeners
/// of OnValueChanged; setting Value from code tells no one. Its button shows the value as selected.
/// </summary>
public class XUiC_ToggleButton : XUiC_SimpleButton
{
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

	public override void Init()
	{
		base.Init();
		this.Value = this.value;
		this.OnPressed += this.Toggle;
	}

	private void Toggle(XUiController _sender, OnPressEventArgs _e)
	{
		this.Value = !this.value;
		if (this.OnValueChanged != null)
		{
			this.OnValueChanged(this, this.value);
		}
	}
}
