/*
 * Lets the player edit the text of a TileEntitySign. SetTileEntitySign must be called before the
 * window opens, because OnOpen and OnClose use the sign without a null check. Every keystroke and
 * the final submit write through SignText to the sign. Aborting, submitting or pressing the
 * clickable area closes the window group. OnClose then marks the sign modified, releases it and
 * unlocks it on the server.
 */
using GUI_2;

public class XUiC_SignWindow : XUiController
{
	private TileEntitySign te;

	private XUiC_TextInput textInput;

	private string text = string.Empty;

	public string SignText
	{
		get
		{
			return this.text;
		}
		set
		{
			// Without a sign the text is only kept locally.
			this.text = value;
			if (this.te != null)
			{
				this.te.SetText(this.text, true);
			}
		}
	}

	public override void Init()
	{
		base.Init();
		XUiV_Button xuiV_Button = (XUiV_Button)base.GetChildById("clickable").ViewComponent;
		this.textInput = base.GetChildByType<XUiC_TextInput>();
		this.textInput.OnChangeHandler += this.TextInput_OnChangeHandler;
		this.textInput.OnSubmitHandler += this.TextInput_OnSubmitHandler;
		this.textInput.OnInputAbortedHandler += this.TextInput_OnInputAbortedHandler;
		xuiV_Button.Controller.OnPress += this.Controller_OnPress;
	}

	private void TextInput_OnInputAbortedHandler(XUiController _sender)
	{
		base.xui.playerUI.windowManager.Close(this.WindowGroup.ID);
	}

	private void TextInput_OnChangeHandler(XUiController _sender, string _text)
	{
		this.SignText = _text;
	}

	private void TextInput_OnSubmitHandler(XUiController _sender, string _text)
	{
		this.SignText = _text;
		base.xui.playerUI.windowManager.Close(this.WindowGroup.ID);
	}

	private void Controller_OnPress(XUiController _sender, OnPressEventArgs _e)
	{
		base.xui.playerUI.windowManager.Close(this.WindowGroup.ID);
	}

	public void SetTileEntitySign(TileEntitySign _te)
	{
		this.te = _te;
	}

	public override void OnOpen()
	{
		base.OnOpen();
		this.SignText = this.te.GetText();
		// The change handler is detached while the field is filled, so loading the text does not
		// echo back into SignText and the sign.
		this.textInput.OnChangeHandler -= this.TextInput_OnChangeHandler;
		this.textInput.Text = this.SignText;
		this.textInput.OnChangeHandler += this.TextInput_OnChangeHandler;
		// Keyboard players get the focus in the field; any other style opens the virtual keyboard.
		if (UIUtils.GetInputStyle(base.xui.playerUI.playerInput) == UIUtils.InputStyle.Keyboard)
		{
			this.textInput.SetSelected(true);
		}
		else
		{
			this.textInput.ShowVirtualKeyboard();
		}
		base.xui.playerUI.entityPlayer.PlayOneShot("open_sign");
	}

	public override void OnClose()
	{
		// The sign is marked modified and released before the server unlock request is sent.
		this.te.SetModified();
		this.te.SetUserAccessing(false);
		GameManager.Instance.TEUnlockServer(this.te.GetChunk().ClrIdx, this.te.ToWorldPos(), this.te.entityId);
		base.OnClose();
		base.xui.playerUI.entityPlayer.PlayOneShot("close_sign");
	}
}
