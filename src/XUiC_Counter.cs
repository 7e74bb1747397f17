/// <summary>A number the player picks between 0 and MaxCount, in steps of Step; a change tells the listeners.</summary>
public class XUiC_Counter : XUiController
{
	private int count;

	private int maxCount = int.MaxValue;

	public int Step = 1;

	public event XUiEvent_OnCountChanged OnCountChanged;

	public int Count
	{
		get
		{
			return this.count;
		}
		set
		{
			this.count = UnityEngine.Mathf.Clamp(value, 0, this.maxCount);
			this.RefreshBindings(false);
			if (this.OnCountChanged != null)
			{
				this.OnCountChanged(this, new OnCountChangedEventArgs
				{
					Count = this.count
				});
			}
		}
	}

	/// <summary>A lower maximum lowers the count with it.</summary>
	public int MaxCount
	{
		get
		{
			return this.maxCount;
		}
		set
		{
			this.maxCount = value;
			if (this.count > value)
			{
				this.Count = value;
			}
		}
	}
}
