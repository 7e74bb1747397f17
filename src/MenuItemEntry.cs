/*
 * Holds one popup row's text, icon name, enabled state and tag, and raises ItemClicked when
 * handled.
 */
using UnityEngine;

public class MenuItemEntry
{
	public string Text
	{
		get;
		set;
	}

	public string IconName
	{
		get;
		set;
	}

	public bool IsEnabled
	{
		get;
		set;
	}

	public event XUiEvent_MenuItemClicked ItemClicked;

	public object Tag
	{
		get;
		set;
	}

	public void HandleItemClicked()
	{
		if (this.ItemClicked != null)
		{
			this.ItemClicked(this);
		}
	}
}
