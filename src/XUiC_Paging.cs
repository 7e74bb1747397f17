using System;

/// <summary>
/// A page counter with its buttons ("pageUp" and "pageDown" below it): the current page runs from 0
/// to the last page, and the listeners hear each change.
/// </summary>
public class XUiC_Paging : XUiController
{
	public int CurrentPageNumber;

	public int LastPageNumber;

	public event Action OnPageChanged;

	public override void Init()
	{
		base.Init();
		XUiController up = this.GetChildById("pageUp");
		XUiController down = this.GetChildById("pageDown");
		if (up != null)
		{
			up.OnPress += (_sender, _e) => this.PageUp();
		}
		if (down != null)
		{
			down.OnPress += (_sender, _e) => this.PageDown();
		}
	}

	public void PageUp()
	{
		if (this.CurrentPageNumber < this.LastPageNumber)
		{
			this.CurrentPageNumber++;
			this.pageChanged();
		}
	}

	public void PageDown()
	{
		if (this.CurrentPageNumber > 0)
		{
			this.CurrentPageNumber--;
			this.pageChanged();
		}
	}

	/// <summary>Back to the first page.</summary>
	public void Reset()
	{
		this.CurrentPageNumber = 0;
		this.RefreshBindings(false);
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		if (binding.FieldName == "currentpage")
		{
			value = (this.CurrentPageNumber + 1).ToString();
			return true;
		}
		return false;
	}

	private void pageChanged()
	{
		this.RefreshBindings(false);
		if (this.OnPageChanged != null)
		{
			this.OnPageChanged();
		}
	}
}
