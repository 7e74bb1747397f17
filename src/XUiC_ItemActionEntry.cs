/// <summary>
/// One row of the action list: it shows an action and runs it when pressed, with its sound (or the
/// denied sound and the reason, while the action is disabled). It also times an action that takes a
/// while, and ends it when the time is up.
/// </summary>
public class XUiC_ItemActionEntry : XUiController
{
	private BaseItemActionEntry itemActionEntry;

	private float timeLeft;

	public BaseItemActionEntry ItemActionEntry
	{
		get
		{
			return this.itemActionEntry;
		}
		set
		{
			this.itemActionEntry = value;
			this.timeLeft = 0f;
			if (value != null)
			{
				value.ParentItem = this;
			}
			this.ViewComponent.IsVisible = value != null;
			this.RefreshBindings(false);
		}
	}

	public void StartTimedAction(float _time)
	{
		this.timeLeft = _time;
	}

	protected override void OnPressed(int _mouseButton)
	{
		if (this.itemActionEntry == null)
		{
			return;
		}
		if (this.itemActionEntry.Enabled)
		{
			Audio.Manager.PlayInsidePlayerHead(this.itemActionEntry.SoundName);
			this.itemActionEntry.OnActivated();
		}
		else
		{
			Audio.Manager.PlayInsidePlayerHead(this.itemActionEntry.DisabledSound);
			this.itemActionEntry.OnDisabledActivate();
		}
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		if (this.timeLeft > 0f)
		{
			this.timeLeft -= _dt;
			if (this.timeLeft <= 0f && this.itemActionEntry != null)
			{
				this.itemActionEntry.OnTimerCompleted();
			}
		}
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		switch (binding.FieldName)
		{
			case "actionname":
				value = this.itemActionEntry == null ? string.Empty : this.itemActionEntry.ActionName;
				return true;
			case "actionicon":
				value = this.itemActionEntry == null ? string.Empty : this.itemActionEntry.IconName;
				return true;
			case "enabled":
				value = (this.itemActionEntry != null && this.itemActionEntry.Enabled).ToString();
				return true;
			default:
				return false;
		}
	}
}
