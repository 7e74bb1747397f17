/*
 * A UI window view that hangs itself under a transform found in the xui hierarchy and owns a
 * UIPanel whose alpha it fades in. If marked as a cursor area, it also reports its bounds to the
 * soft cursor. Attribute parsing sets the anchor, root, cursor-area and above-cursor values that
 * InitView and setRootNode read. OnOpen restarts the fade, which Update runs; OnClose hides the
 * panel at once.
 */
using UnityEngine;

public class XUiV_Window : XUiView
{
	private string anchor;

	public UIPanel Panel;

	private float fadeDuration = 0.05f;

	private float fadeDelay = 0.1f;

	protected bool cursorArea = false;

	private Vector3 lastCursorPosition;

	private bool isOpen;

	protected bool aboveCursor = false;

	private float targetAlpha;

	private float fadeTime;

	private float delayTime;

	public string Anchor
	{
		get
		{
			return this.anchor;
		}
		set
		{
			this.anchor = value;
			base.isDirty = true;
		}
	}

	public bool IsCursorArea
	{
		get
		{
			return this.cursorArea;
		}
	}

	public bool IsOpen
	{
		get
		{
			return this.isOpen;
		}
	}

	public XUiV_Window(string _id) : base(_id)
	{
	}

	public override void InitView()
	{
		base.Controller.OnVisiblity += this.OnVisibilityChanged;
		base.InitView();
		this.Panel = base.uiTransform.gameObject.GetOrAddComponent<UIPanel>();
		// The panel sits one depth above the view and starts transparent, so nothing shows until
		// the fade after OnOpen.
		this.Panel.depth = base.Depth + 1;
		this.Panel.alpha = 0f;
		if (this.aboveCursor)
		{
			this.Panel.sortingOrder = 6;
		}
	}

	protected override void setRootNode()
	{
		// Without a root from the root attribute, the node comes from the Anchor path. Once a root
		// exists, the window is reparented to it, any UITable there is asked to reposition, and
		// the window is placed at its position.
		if (null == base.rootNode)
		{
			base.rootNode = base.xui.transform.Find(this.Anchor).transform;
			base.setRootNode();
		}
		else if (null != base.uiTransform)
		{
			base.uiTransform.parent = base.rootNode;
			if(base.rootNode.GetComponent<UITable>() != null)
			{
				base.rootNode.GetComponent<UITable>().repositionNow = true;
			}
			base.IsVisible = true;
			base.uiTransform.gameObject.layer = 12;
			base.uiTransform.localScale = Vector3.one;
			base.uiTransform.localPosition = new Vector3(this.position.x, (float)this.position.y, 0f);
		}
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		// With fadeDelay 0.1 and 0.05 s frames, the first Update only adds delay. The second
		// reaches 0.1 and lerps with t = 0. The third, at fadeTime 0.05, gives t = 1 and sets
		// alpha to targetAlpha.
		if (this.delayTime < this.fadeDelay)
		{
			this.delayTime += _dt;
		}
		if (this.delayTime < this.fadeDelay)
		{
			return;
		}
		if (this.fadeTime > this.fadeDuration)
		{
			this.fadeTime = this.fadeDuration;
		}
		this.Panel.alpha = Mathf.Lerp(this.Panel.alpha, this.targetAlpha, this.fadeTime / this.fadeDuration);
		this.fadeTime += _dt;
		// OnOpen zeroes lastCursorPosition, so the first visible frame after opening reports
		// bounds unless the window sits at the origin.
		if (this.cursorArea)
		{
			if (this.lastCursorPosition != base.UiTransform.position)
			{
				if (base.IsVisible)
				{
					base.xui.UpdateWindowSoftCursorBounds(this);
					this.lastCursorPosition = base.UiTransform.position;
				}
			}
		}
	}

	public override void UpdateData()
	{
		if (null != base.uiTransform)
		{
			this.setRootNode();
		}
		base.UpdateData();
		this.Panel.SetDirty();
		base.isDirty = false;
	}

	public override bool ParseAttribute(string attribute, string value, XUiController _parent)
	{
		// Base attributes win; unknown names return false.
		bool flag = base.ParseAttribute(attribute, value, _parent);
        if (!flag)
        {
            string text;
            Transform transform;

            switch (text = attribute)
			{
			case "anchor":
                this.Anchor = value;
				break;

			case "root":
                transform = base.xui.transform.Find("Grid").transform;
                // An empty value leaves rootNode unset, so setRootNode falls back to Anchor.
                if (value != string.Empty)
				{
					this.rootNode = transform.FindInChilds(value, false);
				}
				break;

			case "cursorarea":
                this.cursorArea = bool.Parse(value);
				break;

			case "above_cursor":
                this.aboveCursor = bool.Parse(value);
				break;

			default:
                return false;
			}
            return true;
		}
        return flag;
	}

	public override void OnOpen()
	{
		base.OnOpen();
		this.Panel.alpha = 0f;
		this.targetAlpha = 1f;
		this.fadeTime = 0f;
		this.delayTime = 0f;
		if (this.cursorArea)
		{
			this.lastCursorPosition = Vector3.zero;
		}
		this.isOpen = true;
	}

	public override void OnClose()
	{
		base.OnClose();
		this.Panel.alpha = 0f;
		this.targetAlpha = 0f;
		// Maxing both timers skips the delay, so the next Update lerps with t = 1 and holds alpha
		// at 0.
		this.fadeTime = this.fadeDuration;
		this.delayTime = this.fadeDelay;
		this.isOpen = false;
	}

	private void OnVisibilityChanged(XUiController _sender, OnVisibilityEventArgs _args)
	{
		// Showing adds or refreshes the bounds; hiding removes them.
		if (this.cursorArea)
		{
			if (_args.IsVisible)
			{
				base.xui.UpdateWindowSoftCursorBounds(this);
			}
			else
			{
				base.xui.RemoveWindowFromSoftCursorBounds(this);
			}
		}
	}
}
