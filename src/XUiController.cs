using System.Collections.Generic;

/// <summary>
/// The behaviour of a UI element: it holds its view, its child controllers and the bindings of
/// the views that ask it for values. Window groups open, update and close their tree of controllers.
/// </summary>
public class XUiController
{
	public XUi xui;

	protected XUiView viewComponent;

	protected XUiController parent;

	protected XUiWindowGroup windowGroup;

	protected List<XUiController> children = new List<XUiController>();

	private List<BindingInfo> bindings = new List<BindingInfo>();

	/// <summary>The attributes of the element that neither the view nor the controller knows.</summary>
	public Dictionary<string, string> CustomAttributes = new Dictionary<string, string>();

	public bool IsDirty;

	public bool IsOpen;

	/// <summary>A dormant controller is not updated by its parent (a closed window that skips its work).</summary>
	public bool IsDormant;

	public event XUiEvent_OnPressEventHandler OnPress;

	public event XUiEvent_OnScrollEventHandler OnScroll;

	public event XUiEvent_OnDragEventHandler OnDrag;

	public event XUiEvent_OnHoverEventHandler OnHover;

	public event XUiEvent_OnVisibilityChanged OnVisiblity;

	public XUiView ViewComponent
	{
		get
		{
			return this.viewComponent;
		}
		set
		{
			this.viewComponent = value;
		}
	}

	public XUiController Parent
	{
		get
		{
			return this.parent;
		}
		set
		{
			this.parent = value;
		}
	}

	public XUiWindowGroup WindowGroup
	{
		get
		{
			return this.windowGroup;
		}
		set
		{
			this.windowGroup = value;
		}
	}

	public List<XUiController> Children
	{
		get
		{
			return this.children;
		}
	}

	public void AddChild(XUiController _child)
	{
		this.children.Add(_child);
	}

	/// <summary>Registers a binding to refresh with this controller's; a binding registered twice is kept once.</summary>
	public void AddBinding(BindingInfo _binding)
	{
		if (!this.bindings.Contains(_binding))
		{
			this.bindings.Add(_binding);
		}
	}

	public virtual void Init()
	{
		if (this.viewComponent != null)
		{
			this.viewComponent.InitView();
		}
		for (int i = 0; i < this.children.Count; i++)
		{
			this.children[i].Init();
		}
	}

	public virtual void Update(float _dt)
	{
		if (this.viewComponent != null)
		{
			this.viewComponent.Update(_dt);
		}
		for (int i = 0; i < this.children.Count; i++)
		{
			if (!this.children[i].IsDormant)
			{
				this.children[i].Update(_dt);
			}
		}
	}

	/// <summary>Whether the player's backpack opens beside the window group of this controller.</summary>
	public virtual bool OpenBackpackOnOpen()
	{
		return false;
	}

	public virtual void OnOpen()
	{
		this.IsOpen = true;
		if (this.viewComponent != null)
		{
			this.viewComponent.OnOpen();
		}
		for (int i = 0; i < this.children.Count; i++)
		{
			this.children[i].OnOpen();
		}
		this.RefreshBindings(true);
	}

	public virtual void OnClose()
	{
		this.IsOpen = false;
		for (int i = 0; i < this.children.Count; i++)
		{
			this.children[i].OnClose();
		}
		if (this.viewComponent != null)
		{
			this.viewComponent.OnClose();
		}
	}

	/// <summary>The element was clicked: the listeners hear it, then the controller's own handling runs.</summary>
	public void Pressed(int _mouseButton)
	{
		OnPressEventArgs args = new OnPressEventArgs(_mouseButton);
		if (this.OnPress != null)
		{
			this.OnPress(this, args);
		}
		this.OnPressed(_mouseButton);
		this.OnPressed(args);
	}

	/// <summary>The wheel turned over the element: the listeners hear it, then the controller's own handling runs.</summary>
	public void Scrolled(float _delta)
	{
		OnScrollEventArgs args = new OnScrollEventArgs(_delta);
		if (this.OnScroll != null)
		{
			this.OnScroll(this, args);
		}
		this.OnScrolled(args);
	}

	public void Hovered(bool _isOver)
	{
		OnHoverEventArgs args = new OnHoverEventArgs(_isOver);
		if (this.OnHover != null)
		{
			this.OnHover(this, args);
		}
		this.OnHovered(args);
	}

	public void VisibilityChanged(bool _isVisible)
	{
		if (this.OnVisiblity != null)
		{
			this.OnVisiblity(this, new OnVisibilityEventArgs
			{
				IsVisible = _isVisible
			});
		}
	}

	protected virtual void OnPressed(int _mouseButton)
	{
	}

	protected virtual void OnPressed(OnPressEventArgs _e)
	{
	}

	protected virtual void OnScrolled(OnScrollEventArgs _e)
	{
	}

	protected virtual void OnHovered(OnHoverEventArgs _e)
	{
	}

	/// <summary>Whether the group updates while closed; window groups update only while open.</summary>
	public virtual bool AlwaysUpdate()
	{
		return false;
	}

	/// <summary>Sets value for the named field and returns true when the controller knows the field.</summary>
	public virtual bool GetBindingValue(ref string value, BindingItem binding)
	{
		return false;
	}

	public virtual bool ParseAttribute(string _name, string _value, XUiController _parent)
	{
		return false;
	}

	public void RefreshBindings(bool _forceAll = false)
	{
		for (int i = 0; i < this.bindings.Count; i++)
		{
			this.bindings[i].RefreshValue(_forceAll);
		}
	}

	public void RefreshBindingsSelfAndChildren()
	{
		this.RefreshBindings(false);
		for (int i = 0; i < this.children.Count; i++)
		{
			this.children[i].RefreshBindingsSelfAndChildren();
		}
	}

	/// <summary>Marks the controller and those below it dirty; with _includeViews their built views redraw too.</summary>
	public void SetAllChildrenDirty(bool _includeViews = false)
	{
		this.IsDirty = true;
		if (_includeViews && this.viewComponent != null && this.viewComponent.UiTransform != null)
		{
			this.viewComponent.UpdateData();
		}
		for (int i = 0; i < this.children.Count; i++)
		{
			this.children[i].SetAllChildrenDirty(_includeViews);
		}
	}

	/// <summary>The first controller below this one whose view has the id, looking through each child's tree in turn.</summary>
	public XUiController GetChildById(string _id)
	{
		for (int i = 0; i < this.children.Count; i++)
		{
			XUiController child = this.children[i];
			if (child.viewComponent != null && child.viewComponent.ID == _id)
			{
				return child;
			}
			XUiController found = child.GetChildById(_id);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public T GetChildByType<T>() where T : XUiController
	{
		for (int i = 0; i < this.children.Count; i++)
		{
			T found = this.children[i] as T ?? this.children[i].GetChildByType<T>();
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public T[] GetChildrenByType<T>(List<XUiController> _list = null) where T : XUiController
	{
		List<XUiController> list = _list ?? new List<XUiController>();
		for (int i = 0; i < this.children.Count; i++)
		{
			if (this.children[i] is T)
			{
				list.Add(this.children[i]);
			}
			this.children[i].GetChildrenByType<T>(list);
		}
		return list.ConvertAll(_c => (T)_c).ToArray();
	}

	/// <summary>The controllers below this one whose views have the id, in tree order.</summary>
	public XUiController[] GetChildrenById(string _id, List<XUiController> _list = null)
	{
		List<XUiController> list = _list ?? new List<XUiController>();
		for (int i = 0; i < this.children.Count; i++)
		{
			if (this.children[i].viewComponent != null && this.children[i].viewComponent.ID == _id)
			{
				list.Add(this.children[i]);
			}
			this.children[i].GetChildrenById(_id, list);
		}
		return list.ToArray();
	}

	/// <summary>The nearest controller of type T above this one, or null.</summary>
	public T GetParentByType<T>() where T : XUiController
	{
		for (XUiController c = this.parent; c != null; c = c.parent)
		{
			if (c is T)
			{
				return (T)c;
			}
		}
		return null;
	}
}
