/// <summary>
/// One objective of a quest. Objectives of a higher phase follow those of a lower one. While its
/// quest is active an objective listens (AddHooks) to the quest events that can complete it.
/// </summary>
public class BaseObjective
{
	public string ID;

	public string Value;

	public bool Optional;

	public byte Phase;

	public Quest OwnerQuest;

	private bool complete;

	/// <summary>A change tells the journal of the objective's quest.</summary>
	public bool Complete
	{
		get
		{
			return this.complete;
		}
		set
		{
			this.complete = value;
			if (this.OwnerQuest != null && this.OwnerQuest.OwnerJournal != null)
			{
				this.OwnerQuest.OwnerJournal.RefreshQuest(this.OwnerQuest);
			}
		}
	}

	/// <summary>Called each tick while the objective is registered for updates.</summary>
	public virtual void Update(float _deltaTime)
	{
	}

	public virtual void AddHooks()
	{
	}

	public virtual void RemoveHooks()
	{
	}

	/// <summary>A copy for a quest a player holds, not yet complete.</summary>
	public BaseObjective Clone()
	{
		BaseObjective copy = (BaseObjective)this.MemberwiseClone();
		copy.complete = false;
		return copy;
	}
}
