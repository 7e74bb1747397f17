/*
 * Static registry of entity groups, each a list of entity class ids with weights and
 * required-count ranges, plus stateless helpers to pick from, classify, rescale and clear them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class EntityGroups
{
	/// <summary>
	/// Only entries with reqMax below 1 take part, so entries with required counts never come from
	/// here. Returns -1 when the roll exceeds the sum of their weights.
	/// </summary>
	public static int GetRandomFromGroup(string _sEntityGroupName)
	{
		List<SEntityClassAndProb> list = EntityGroups.list[_sEntityGroupName];
		float num = UnityEngine.Random.value;
		float num2 = 0f;
		for (int i = 0; i < list.Count; i++)
		{
			SEntityClassAndProb sentityClassAndProb = list[i];
			if (sentityClassAndProb.reqMax < 1)
			{
				num2 += sentityClassAndProb.prob;
				if (num <= num2 && sentityClassAndProb.prob > 0f)
				{
					return sentityClassAndProb.entityClassId;
				}
			}
		}
		return -1;
	}

	public static bool IsEnemyGroup(string _sEntityGroupName)
	{
		List<SEntityClassAndProb> list = EntityGroups.list[_sEntityGroupName];
		// The group counts as an enemy group when its first entry's class is an enemy; later
		// entries are not checked.
		return list != null && list.Count >= 1 && EntityClass.list[list[0].entityClassId].bIsEnemyEntity;
	}

	/// <summary>
	/// Divides every weight by totalp, so weights 2 and 3 with totalp 5 become 0.4 and 0.6. A
	/// totalp of 0 gives infinite or NaN weights.
	/// </summary>
	public static void Normalize(string _sEntityGroupName, float totalp)
	{
		List<SEntityClassAndProb> list = EntityGroups.list[_sEntityGroupName];
		for (int i = 0; i < list.Count; i++)
		{
			SEntityClassAndProb value = list[i];
			value.prob /= totalp;
			list[i] = value;
		}
	}

	public static void Cleanup()
	{
		if (EntityGroups.list != null)
		{
			EntityGroups.list.Clear();
		}
	}

	public static string DefaultGroupName;

	public static DictionarySave<string, List<SEntityClassAndProb>> list = new DictionarySave<string, List<SEntityClassAndProb>>();
}
