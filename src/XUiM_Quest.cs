/*
 * Holds the quest the UI tracks and notifies subscribers whenever it is assigned.
 */
using System;

public class XUiM_Quest : XUiModel
{
	private Quest _trackedQuest;

	private XUiEvent_TrackedQuestChanged OnTrackedQuestChangedEvent;

	public event XUiEvent_TrackedQuestChanged OnTrackedQuestChanged
	{
		add
		{
			this.OnTrackedQuestChangedEvent = (XUiEvent_TrackedQuestChanged)Delegate.Combine(this.OnTrackedQuestChangedEvent, value);
		}
		remove
		{
			this.OnTrackedQuestChangedEvent = (XUiEvent_TrackedQuestChanged)Delegate.Remove(this.OnTrackedQuestChangedEvent, value);
		}
	}

	public Quest TrackedQuest
	{
		get
		{
			return this._trackedQuest;
		}
		set
		{
			// The event fires on every assignment, even when the same quest or null is set again.
			this._trackedQuest = value;
			if (this.OnTrackedQuestChangedEvent != null)
			{
				this.OnTrackedQuestChangedEvent();
			}
		}
	}
}
