using System;
using UnityEngine;

/// <summary>
/// The visible part of a UI element: an object under its parent's (or its anchor's) object, with the
/// position, size, depth and pivot its XML attributes give. Its controller holds the behaviour.
/// </summary>
public class XUiView
{
	protected string id;

	protected XUiController controller;

	public XUi xui;

	protected Transform uiTransform;

	protected Transform rootNode;

	protected Vector2i position;

	protected Vector2i size;

	protected int depth;

	protected UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;

	protected bool isDirty;

	protected bool initialized;

	protected float colliderScale = 1f;

	private bool isVisible = true;

	public bool EventOnPress;

	/// <summary>Whether a click on the view plays the click sound.</summary>
	public bool SoundPlayOnClick;

	/// <summary>The text shown while the pointer is over the view.</summary>
	public string ToolTip = string.Empty;

	public bool EventOnHover;

	public XUiView(string _id)
	{
		this.id = _id;
	}

	public string ID
	{
		get
		{
			return this.id;
		}
	}

	public XUiController Controller
	{
		get
		{
			return this.controller;
		}
		set
		{
			this.controller = value;
			value.ViewComponent = this;
		}
	}

	public Transform UiTransform
	{
		get
		{
			return this.uiTransform;
		}
	}

	public int Depth
	{
		get
		{
			return this.depth;
		}
	}

	public Vector2i Position
	{
		get
		{
			return this.position;
		}
		set
		{
			this.position = value;
			this.isDirty = true;
		}
	}

	public Vector2i Size
	{
		get
		{
			return this.size;
		}
		set
		{
			this.size = value;
			this.isDirty = true;
		}
	}

	/// <summary>A view shows while its object is active; a change tells the controller's listeners.</summary>
	public bool IsVisible
	{
		get
		{
			return this.isVisible;
		}
		set
		{
			if (this.uiTransform != null)
			{
				this.uiTransform.gameObject.SetActive(value);
			}
			if (this.isVisible != value)
			{
				this.isVisible = value;
				if (this.controller != null)
				{
					this.controller.VisibilityChanged(value);
				}
			}
		}
	}

	public virtual void SetDefaults(XUiController _parent)
	{
		this.xui = this.controller.xui;
		this.isDirty = true;
	}

	/// <summary>Applies one attribute the view itself knows; false for any other.</summary>
	public virtual bool ParseAttribute(string _attribute, string _value, XUiController _parent)
	{
		switch (_attribute)
		{
			case "pos":
				this.position = ParseVector2i(_value);
				break;
			case "size":
				this.size = ParseVector2i(_value);
				break;
			case "width":
				this.size = new Vector2i(int.Parse(_value), this.size.y);
				break;
			case "height":
				this.size = new Vector2i(this.size.x, int.Parse(_value));
				break;
			case "depth":
				this.depth = int.Parse(_value);
				break;
			case "pivot":
				this.pivot = (UIWidget.Pivot)Enum.Parse(typeof(UIWidget.Pivot), _value, true);
				break;
			case "visible":
				this.IsVisible = bool.Parse(_value);
				break;
			case "on_press":
				this.EventOnPress = bool.Parse(_value);
				break;
			case "on_hover":
				this.EventOnHover = bool.Parse(_value);
				break;
			case "collider_scale":
				this.colliderScale = Utils.ParseFloat(_value);
				break;
			default:
				return false;
		}
		this.isDirty = true;
		return true;
	}

	private static Vector2i ParseVector2i(string _value)
	{
		string[] parts = _value.Split(',');
		return new Vector2i(int.Parse(parts[0].Trim()), int.Parse(parts[1].Trim()));
	}

	/// <summary>Creates the view's object under its root and routes its clicks and hovers to the controller.</summary>
	public virtual void InitView()
	{
		this.uiTransform = new GameObject(this.id).transform;
		this.setRootNode();
		this.uiTransform.gameObject.SetActive(this.isVisible);
		if (this.EventOnPress || this.EventOnHover)
		{
			UIEventListener listener = UIEventListener.Get(this.uiTransform.gameObject);
			listener.onClick = (_go) =>
			{
				if (this.SoundPlayOnClick)
				{
					Audio.Manager.PlayInsidePlayerHead("ui_click");
				}
				this.controller.Pressed(-1);
			};
			listener.onHover = (_go, _isOver) => this.controller.Hovered(_isOver);
			listener.onScroll = (_go, _delta) => this.controller.Scrolled(_delta);
		}
	}

	/// <summary>The view's object goes under its root: the parent controller's view unless a root was set.</summary>
	protected virtual void setRootNode()
	{
		if (this.rootNode == null && this.controller.Parent != null && this.controller.Parent.ViewComponent != null)
		{
			this.rootNode = this.controller.Parent.ViewComponent.UiTransform;
		}
		if (this.rootNode != null)
		{
			this.uiTransform.SetParent(this.rootNode, false);
		}
		this.uiTransform.localPosition = new Vector3(this.position.x, this.position.y, 0f);
	}

	public virtual void UpdateData()
	{
		this.isDirty = false;
	}

	public virtual void Update(float _dt)
	{
		if (this.isDirty)
		{
			this.UpdateData();
		}
	}

	public virtual void OnOpen()
	{
	}

	public virtual void OnClose()
	{
	}
}
