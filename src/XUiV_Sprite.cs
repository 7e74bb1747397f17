using UnityEngine;

/// <summary>A view that shows a sprite of a named atlas, tinted by its colour.</summary>
public class XUiV_Sprite : XUiView
{
	protected UISprite sprite;

	protected string uiAtlas = string.Empty;

	protected string spriteName = string.Empty;

	protected Color color = Color.white;

	public XUiV_Sprite(string _id) : base(_id)
	{
	}

	public string UIAtlas
	{
		get
		{
			return this.uiAtlas;
		}
		set
		{
			this.uiAtlas = value;
			this.isDirty = true;
		}
	}

	public string SpriteName
	{
		get
		{
			return this.spriteName;
		}
		set
		{
			this.spriteName = value;
			this.isDirty = true;
		}
	}

	public Color Color
	{
		get
		{
			return this.color;
		}
		set
		{
			this.color = value;
			this.isDirty = true;
		}
	}

	public override void InitView()
	{
		base.InitView();
		this.sprite = this.uiTransform.gameObject.AddComponent<UISprite>();
		this.UpdateData();
		this.initialized = true;
	}

	public override void UpdateData()
	{
		base.UpdateData();
		this.sprite.atlas = this.xui.GetAtlasByName(this.uiAtlas);
		this.sprite.spriteName = this.spriteName;
		this.sprite.color = this.color;
		this.sprite.depth = this.depth;
		this.sprite.width = this.size.x;
		this.sprite.height = this.size.y;
		this.sprite.pivot = this.pivot;
	}

	public override bool ParseAttribute(string _attribute, string _value, XUiController _parent)
	{
		if (base.ParseAttribute(_attribute, _value, _parent))
		{
			return true;
		}
		switch (_attribute)
		{
			case "sprite":
				this.SpriteName = _value;
				return true;
			case "atlas":
				this.UIAtlas = _value;
				return true;
			case "color":
				this.Color = Utils.ParseColor32(_value);
				return true;
			default:
				return false;
		}
	}
}
