/// <summary>
/// A button with a label: a press on its button view tells the listeners of OnPressed while the
/// button is enabled.
/// </summary>
public class XUiC_SimpleButton : XUiController
{
	protected XUiV_Button button;

	private XUiV_Label label;

	private bool enabled = true;

	public event XUiEvent_OnPressEventHandler OnPressed;

	public bool Enabled
	{
		get
		{
			return this.enabled;
		}
		set
		{
			this.enabled = value;
			if (this.button != null)
			{
				this.button.Enabled = value;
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
			this.button.Enabled = this.enabled;
			this.button.Controller.OnPress += this.Button_OnPress;
		}
	}

	private void Button_OnPress(XUiController _sender, OnPressEventArgs _e)
	{
		if (this.enabled && this.OnPressed != null)
		{
			this.OnPressed(this, _e);
		}
	}

	/// <summary>The first view of type V below the controller.</summary>
	public static V FindView<V>(XUiController _controller) where V : XUiView
	{
		for (int i = 0; i < _controller.Children.Count; i++)
		{
			V view = _controller.Children[i].ViewComponent as V ?? XUiC_SimpleButton.FindView<V>(_controller.Children[i]);
			if (view != null)
			{
				return view;
			}
		}
		return null;
	}
}
