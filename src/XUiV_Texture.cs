using UnityEngine;

/// <summary>A view that shows a texture, or the part of it its rectangle selects.</summary>
public class XUiV_Texture : XUiView
{
	protected UITexture uiTexture;

	protected Texture2D texture;

	protected Rect uvRect = new Rect(0f, 0f, 1f, 1f);

	public XUiV_Texture(string _id) : base(_id)
	{
	}

	public Texture2D Texture
	{
		get
		{
			return this.texture;
		}
		set
		{
			this.texture = value;
			this.isDirty = true;
		}
	}

	public Rect UVRect
	{
		get
		{
			return this.uvRect;
		}
		set
		{
			this.uvRect = value;
			this.isDirty = true;
		}
	}

	public override void InitView()
	{
		base.InitView();
		this.uiTexture = this.uiTransform.gameObject.AddComponent<UITexture>();
	}

	public override void UpdateData()
	{
		base.UpdateData();
		this.uiTexture.mainTexture = this.texture;
		this.uiTexture.uvRect = this.uvRect;
		this.uiTexture.width = this.size.x;
		this.uiTexture.height = this.size.y;
		this.uiTexture.depth = this.depth;
	}
}
