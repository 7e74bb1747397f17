/// <summary>A list entry that can be selected; the subclasses show their selection.</summary>
public class XUiC_SelectableEntry : XUiController
{
	private bool selected;

	public bool Selected
	{
		get
		{
			return this.selected;
		}
		set
		{
			this.selected = value;
			this.SelectedChanged(value);
		}
	}

	protected virtual void SelectedChanged(bool _isSelected)
	{
	}
}
