/*
 * A quest requirement that is met while the owner player has a buff notification whose buff class
 * id matches ID, ignoring case. Inactive quests always pass.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class RequirementBuff : BaseRequirement
{
	private string _buffId = string.Empty;

	public RequirementBuff()
	{
	}

	public override void SetupRequirement()
	{
		string complete = Localization.Get("xuiCompleted", Localization.QuestPrefix);
		// The description is the localized completed text followed by the name of the buff class
		// found by ID.
		Description = string.Format("{0} {1}", complete, MultiBuffClass.FindClass(ID).Name);
	}

	public override bool CheckRequirement()
	{
		if (!OwnerQuest.Active)
			return true;
		List<EntityUINotification> notifications = OwnerQuest.OwnerJournal.OwnerPlayer.Stats.Notifications;
		for (int i = 0; i < notifications.Count; i++)
		{
			if (notifications[i].Buff == null)
				continue;
			// Both ids are lowercased before comparing, so "Foo" matches "foo". Notifications
			// without a buff are skipped.
			if (notifications[i].Buff.MultiBuffClass.Id.ToLower() == ID.ToLower())
				return true;
		}
		return false;
	}

	public override BaseRequirement Clone()
	{
		// The clone copies only ID and Value, and Description is left unset.
		RequirementBuff req = new RequirementBuff();
		req.ID = ID;
		req.Value = Value;
		return req;
	}
}
