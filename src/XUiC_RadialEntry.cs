/*
 * Controls one menu entry. Init caches the background and backing sprites, the optional text label
 * and the backing's starting colour. The other methods then change the sprite, atlas, text,
 * highlight tint and scale on request.
 */
using System;
using UnityEngine;

public class XUiC_RadialEntry : XUiController
{
	public string selectionText
	{
		get
		{
			return this.mSelectionText;
		}
		set
		{
			this.mSelectionText = value;
		}
	}

	public override void Init()
	{
		base.Init();
		// Init must run first, because SetHighlighted, SetSprite and SetAtlas use the cached views
		// without null checks.
		XUiController childById = base.GetChildById("navbg");
		XUiController childById2 = base.GetChildById("backing");
		XUiController childById3 = base.GetChildById("selectedText");
		if (childById.ViewComponent is XUiV_Sprite)
		{
			this.mBGImage = (childById.ViewComponent as XUiV_Sprite);
			this.mBGBaseSize = this.mBGImage.Size;
		}
		if (childById2.ViewComponent is XUiV_Sprite)
		{
			this.mBackingImage = (childById2.ViewComponent as XUiV_Sprite);
		}
		if (childById3 != null && childById3.ViewComponent is XUiV_Label)
		{
			this.mSelectedText = (childById3.ViewComponent as XUiV_Label);
		}
		if (this.mBackingImage != null)
		{
			// The starting colour is kept so that SetHighlighted(false) can restore it.
			this.mBackingColor = this.mBackingImage.Color;
		}
	}

	public void SetHighlighted(bool highlighted)
	{
		// mSelectedColor is set only by the "highlightedcolor" attribute.
		this.mBackingImage.Color = ((!highlighted) ? this.mBackingColor : this.mSelectedColor);
	}

	public void SetSprite(string sprite)
	{
		this.mBGImage.SpriteName = sprite;
	}

	public void SetText(string _text)
	{
		if (this.mSelectedText != null)
		{
			this.mSelectedText.Text = _text;
			// Empty text hides the label, but null text leaves it visible.
			this.mSelectedText.IsVisible = (_text != string.Empty);
		}
	}

	public void SetAtlas(string atlas)
	{
		this.mBGImage.UIAtlas = atlas;
	}

	public void SetScale(float scale, bool _instant = false)
	{
		// The change takes 0.15 seconds, or happens at once when _instant is set. For example,
		// scale 1.2 targets (1.2, 1.2, 1.2).
		float duration = (!_instant) ? 0.15f : 0f;
		TweenScale.Begin(this.viewComponent.UiTransform.gameObject, duration, Vector3.one * scale);
	}

	public override bool ParseAttribute(string name, string value, XUiController _parent)
	{
		bool flag = base.ParseAttribute(name, value, _parent);
		if (!flag)
		{
			string key;
			if ((key = name.ToLower()) != null)
			{
				// The name is matched in any letter case.
				if (!(key == "highlightedcolor"))
				{
					return flag;
				}
				this.mSelectedColor = Utils.ParseColor32(value);
				return true;
			}
		}
		return flag;
	}

	private XUiV_Sprite mBGImage;

	private XUiV_Sprite mBackingImage;

	private XUiV_Label mSelectedText;

	private Color mBackingColor;

	private Color mSelectedColor;

	private Vector2i mBGBaseSize;

	public int MenuItemIndex;

	public int CommandIndex;

	private string mSelectionText;
}
