/*
 * Event argument types for UI input: the mouse button of a press, whether the pointer is over,
 * visibility, drag movement and drag type, and scroll amount. Each is a plain holder with no
 * logic.
 */
using System;
using UnityEngine;

public class OnPressEventArgs : EventArgs
{
	private int mouseButton;

	public int MouseButton
	{
		get
		{
			return this.mouseButton;
		}
		set
		{
			this.mouseButton = value;
		}
	}

	public OnPressEventArgs(int mouseButton)
	{
		this.MouseButton = mouseButton;
	}
}


public class OnHoverEventArgs : EventArgs
{
	private bool isOver;

	public bool IsOver
	{
		get
		{
			return this.isOver;
		}
		set
		{
			this.isOver = value;
		}
	}

	public OnHoverEventArgs(bool _isOver)
	{
		this.IsOver = _isOver;
	}
}


public class OnVisibilityEventArgs : EventArgs
{
	private bool isVisible;

	public bool IsVisible
	{
		get
		{
			return this.isVisible;
		}
		set
		{
			this.isVisible = value;
		}
	}

	/// <summary>
	/// The visibility and drag arguments take no constructor parameters, so the sender sets their
	/// properties after creating them.
	/// </summary>
	public OnVisibilityEventArgs()
	{
	}
}


public class OnDragEventArgs : EventArgs
{
	private Vector2 mousePositionDelta;

	private EDragType dragType;

	public Vector2 MousePositionDelta
	{
		get
		{
			return this.mousePositionDelta;
		}
		set
		{
			this.mousePositionDelta = value;
		}
	}

	public EDragType DragType
	{
		get
		{
			return this.dragType;
		}
		set
		{
			this.dragType = value;
		}
	}

	public OnDragEventArgs()
	{
	}
}


public class OnScrollEventArgs : EventArgs
{
	private float delta;

	public float Delta
	{
		get
		{
			return this.delta;
		}
		set
		{
			this.delta = value;
		}
	}

	public OnScrollEventArgs(float _delta)
	{
		this.Delta = _delta;
	}
}
