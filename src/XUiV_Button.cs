/// <summary>A sprite that takes clicks, and shows whether it is selected and enabled.</summary>
public class XUiV_Button : XUiV_Sprite
{
	public bool Selected;

	public bool Enabled = true;

	/// <summary>The sprite the button shows when it is neither selected nor hovered: the one its XML names.</summary>
	public string DefaultSpriteName
	{
		get
		{
			return this.spriteName;
		}
	}

	public XUiV_Button(string _id) : base(_id)
	{
	}

	public override void SetDefaults(XUiController _parent)
	{
		base.SetDefaults(_parent);
		this.EventOnPress = true;
	}
}
