/// <summary>A view that only places and groups the views in it.</summary>
public class XUiV_Rect : XUiView
{
	public XUiV_Rect(string _id) : base(_id)
	{
	}
}
