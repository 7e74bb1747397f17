using System.Collections.Generic;

/// <summary>
/// The buffs on the local player, an entry for each buff notification. Pressing an entry selects
/// it and shows its buff in the window group's buff info window.
/// </summary>
public class XUiC_ActiveBuffList : XUiController
{
	private XUiC_ActiveBuffEntry[] entries;

	private XUiC_BuffInfoWindow infoWindow;

	/// <summary>Set when the window opens: the next update selects the first entry (none when there are no buffs).</summary>
	public bool setFirstEntry;

	public override void Init()
	{
		base.Init();
		this.entries = this.GetChildrenByType<XUiC_ActiveBuffEntry>();
		for (int i = 0; i < this.entries.Length; i++)
		{
			this.entries[i].OnPress += this.Entry_OnPress;
		}
		this.infoWindow = this.windowGroup.Controller.GetChildByType<XUiC_BuffInfoWindow>();
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		List<EntityUINotification> buffs = this.xui.playerUI.entityPlayer.Stats.Notifications.FindAll(_n => _n.Buff != null);
		for (int i = 0; i < this.entries.Length; i++)
		{
			this.entries[i].Notification = i < buffs.Count ? buffs[i] : null;
		}
		if (this.setFirstEntry)
		{
			this.setFirstEntry = false;
			this.Select(this.entries.Length > 0 && this.entries[0].Notification != null ? this.entries[0] : null);
		}
	}

	private void Entry_OnPress(XUiController _sender, OnPressEventArgs _e)
	{
		XUiC_ActiveBuffEntry entry = (XUiC_ActiveBuffEntry)_sender;
		if (entry.Notification != null)
		{
			this.Select(entry);
		}
	}

	private void Select(XUiC_ActiveBuffEntry _entry)
	{
		for (int i = 0; i < this.entries.Length; i++)
		{
			this.entries[i].Selected = this.entries[i] == _entry;
		}
		if (this.infoWindow != null)
		{
			this.infoWindow.SetBuffInfo(_entry);
		}
	}
}
