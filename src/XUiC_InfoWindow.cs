/// <summary>A window that shows the details of what is selected; Deselect clears it.</summary>
public class XUiC_InfoWindow : XUiController
{
	public override void Init()
	{
		base.Init();
		this.OnVisiblity += (_sender, _e) => this.OnVisibilityChanged(_e.IsVisible);
	}

	/// <summary>The window was shown or hidden.</summary>
	public virtual void OnVisibilityChanged(bool _isVisible)
	{
	}

	public virtual void Deselect()
	{
	}
}
