/// <summary>
/// A text box: it keeps the text typed into it and tells the listeners of OnChangeHandler when the
/// text changes (from code too; the same text again is no change). While it has the focus, the
/// player's submit key (the menu's Submit action) hands its text to the listeners of OnSubmitHandler;
/// the key that aborts the input belongs to the UI library's input widget.
/// </summary>
public class XUiC_TextInput : XUiController
{
	private string text = string.Empty;

	private bool selected;

	/// <summary>The input that takes the focus when Tab is pressed in this one.</summary>
	public XUiC_TextInput SelectOnTab;

	public event XUiEvent_InputOnChangedEventHandler OnChangeHandler;

	public event XUiEvent_InputOnSubmitEventHandler OnSubmitHandler;

	public event XUiEvent_InputOnAbortedEventHandler OnInputAbortedHandler;

	public string Text
	{
		get
		{
			return this.text;
		}
		set
		{
			if (this.text == (value ?? string.Empty))
			{
				return;
			}
			this.text = value ?? string.Empty;
			XUiV_Label label = XUiC_SimpleButton.FindView<XUiV_Label>(this);
			if (label != null)
			{
				label.Text = this.text;
			}
			if (this.OnChangeHandler != null)
			{
				this.OnChangeHandler(this, this.text);
			}
		}
	}

	/// <summary>Gives the input the focus (or takes it away): typed keys go to the selected input.</summary>
	public void SetSelected(bool _selected)
	{
		this.selected = _selected;
	}

	/// <summary>The platform's on-screen keyboard; none runs here, so the input keeps the focus instead.</summary>
	public void ShowVirtualKeyboard()
	{
		this.SetSelected(true);
	}

	/// <summary>A split screen has no keyboard focus to keep: the input gives it up.</summary>
	public void HandleSplitScreenChanged(bool _isSplitScreen)
	{
		if (_isSplitScreen)
		{
			this.SetSelected(false);
		}
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		if (this.selected && this.OnSubmitHandler != null && this.xui.playerUI.playerInput.GUIActions.Submit.WasReleased)
		{
			this.OnSubmitHandler(this, this.text);
		}
	}
}
