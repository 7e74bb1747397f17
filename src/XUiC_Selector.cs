/// <summary>
/// A value picked with a back and a forward button: a press steps the selected index back or
/// forward, then the subclass shows the value for it in the currentValue label.
/// </summary>
public class XUiC_Selector : XUiController
{
	protected int selectedIndex;

	protected XUiV_Label currentValue;

	public override void Init()
	{
		base.Init();
		this.currentValue = (XUiV_Label)this.GetChildById("currentValue").ViewComponent;
		this.GetChildById("btnBack").OnPress += (_sender, _e) =>
		{
			this.selectedIndex--;
			this.BackPressed();
		};
		this.GetChildById("btnForward").OnPress += (_sender, _e) =>
		{
			this.selectedIndex++;
			this.ForwardPressed();
		};
	}

	public virtual void BackPressed()
	{
	}

	public virtual void ForwardPressed()
	{
	}
}
