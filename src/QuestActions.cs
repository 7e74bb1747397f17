/*
 * Quest actions share an ID, a string Value and the quest that owns them, and subclasses give
 * PerformAction its effect. Clone copies only ID and Value, so the owning quest must be assigned
 * to a clone before PerformAction runs. Each subclass uses Value in its own way: as journal text,
 * not at all, or as a distance for placing a block near the player.
 */
using System;
using UnityEngine;

public abstract class BaseQuestAction
{
	public enum QuestActionTypes
	{
		ShowTip,
		TrackQuest,
		TreasureChest
	}

	private string m_id;

	private string m_value;

	private Quest m_ownerQuest;

	public string ID
	{
		get
		{
			return this.m_id;
		}
		set
		{
			this.m_id = value;
		}
	}

	public string Value
	{
		get
		{
			return this.m_value;
		}
		set
		{
			this.m_value = value;
		}
	}

	public Quest OwnerQuest
	{
		get
		{
			return this.m_ownerQuest;
		}
		set
		{
			this.m_ownerQuest = value;
		}
	}

	/// <summary>
	/// OwnerQuest is not copied.
	/// </summary>
	protected void CopyValues(BaseQuestAction action)
	{
		action.ID = this.ID;
		action.Value = this.Value;
	}

	public virtual void SetupAction()
	{
	}

	public virtual void PerformAction()
	{
	}

	/// <summary>
	/// The base returns null; each subclass shown returns a new instance of its own type.
	/// </summary>
	public virtual BaseQuestAction Clone()
	{
		return null;
	}
}

public class QuestActionShowTip : BaseQuestAction
{
	public override void SetupAction()
	{
	}

	public override void PerformAction()
	{
		// Value is passed as the journal entry's first argument.
		this.OwnerQuest.OwnerJournal.OwnerPlayer.PlayerJournal.AddJournalEntry(this.Value, null, true, true);
	}

	public override BaseQuestAction Clone()
	{
		BaseQuestAction baseQuestAction = new QuestActionShowTip();
		base.CopyValues(baseQuestAction);
		return baseQuestAction;
	}
}

public class QuestActionTrackQuest : BaseQuestAction
{
	public override void SetupAction()
	{
	}

	public override void PerformAction()
	{
		this.OwnerQuest.Tracked = true;
		this.OwnerQuest.OwnerJournal.UpdateTrackedQuest();
	}

	public override BaseQuestAction Clone()
	{
		BaseQuestAction baseQuestAction = new QuestActionTrackQuest();
		base.CopyValues(baseQuestAction);
		return baseQuestAction;
	}
}

public class QuestActionTreasureChest : BaseQuestAction
{
	public override void SetupAction()
	{
	}

	public override void PerformAction()
	{
		World world = GameManager.Instance.World;
		EntityPlayer ownerPlayer = this.OwnerQuest.OwnerJournal.OwnerPlayer;
		// Value gives the distance from the player, 50 when Value is null or empty.
		float num = (this.Value != string.Empty && this.Value != null) ? Utils.ParseFloat(this.Value) : 50f;
		// A random direction in the horizontal plane; if both parts come out near zero, Normalize
		// leaves a zero vector and the block lands at the player's own column.
		Vector3 vector = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0f, UnityEngine.Random.Range(-1f, 1f));
		vector.Normalize();
		vector = ownerPlayer.position + vector * num;
		int num2 = (int)vector.x;
		int num3 = (int)vector.z;
		// The block goes three below the height GetHeight returns for that column, after
		// truncating x and z to whole numbers.
		int num4 = world.GetHeight(num2, num3) - 3;
		BlockValue blockValue = default(BlockValue);
		blockValue.type = 372;
		Vector3i vector3i = new Vector3i(num2, num4, num3);
		world.SetBlockRPC(vector3i, blockValue, 127);
		// Stores the spot as "x y z" so later quest code can find it.
		this.OwnerQuest.DataVariables.Add("treasure_chest", string.Format("{0} {1} {2}", num2, num4, num3));
	}

	public override BaseQuestAction Clone()
	{
		BaseQuestAction baseQuestAction = new QuestActionTreasureChest();
		base.CopyValues(baseQuestAction);
		return baseQuestAction;
	}
}
