/// <summary>A view that groups the views in it on their own panel, drawn above its parent's by its depth.</summary>
public class XUiV_Panel : XUiView
{
	public XUiV_Panel(string _id) : base(_id)
	{
	}

	public override void InitView()
	{
		base.InitView();
		this.uiTransform.gameObject.AddComponent<UIPanel>().depth = this.depth;
	}
}
