/*
 * Tracks one spawn session over an entity group. Entries whose rolled reqCount is positive are
 * returned in list order until each has spawned that many times. After that, a weighted roll picks
 * among the entries with a reqCount of zero. Callers pick with GetRandomFromGroup and report each
 * spawn through DidSpawn so the counts advance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class EntityGroupSpawnState
{
	public EntityGroupSpawnState(string _sEntityGroupName)
	{
		List<SEntityClassAndProb> list = EntityGroups.list[_sEntityGroupName];
		for (int i = 0; i < list.Count; i++)
		{
			this.data.Add(new EntityGroupSpawnState.SSTateData(list[i]));
		}
	}

	/// <summary>
	/// Example: a roll of 0.5 over weights 0.3 and 0.7 passes the first entry at a running sum of
	/// 0.3 and returns the second at 1.0. Entries with a positive reqCount add no weight even once
	/// they are satisfied. Returns -1 when the roll exceeds the sum of the weights.
	/// </summary>
	public int GetRandomFromGroup()
	{
		float num = UnityEngine.Random.value;
		float num2 = 0f;
		for (int i = 0; i < this.data.Count; i++)
		{
			EntityGroupSpawnState.SSTateData sstateData = this.data[i];
			if (sstateData.reqCount > 0)
			{
				if (sstateData.didSpawn < sstateData.reqCount)
				{
					return sstateData.entityClassId;
				}
			}
			else
			{
				num2 += sstateData.prob;
				if (num <= num2 && sstateData.prob > 0f)
				{
					return sstateData.entityClassId;
				}
			}
		}
		return -1;
	}

	public void DidSpawn(int _classId)
	{
		for (int i = 0; i < this.data.Count; i++)
		{
			EntityGroupSpawnState.SSTateData value = this.data[i];
			if (value.entityClassId == _classId)
			{
				value.didSpawn++;
			}
			// The list indexer returns a copy of the struct, so the changed copy must be stored
			// back or the increment is lost.
			this.data[i] = value;
		}
	}

	private List<EntityGroupSpawnState.SSTateData> data = new List<EntityGroupSpawnState.SSTateData>();

	private struct SSTateData
	{
		public SSTateData(SEntityClassAndProb _state)
		{
			this.entityClassId = _state.entityClassId;
			// Integer Random.Range excludes the max, so the +1 makes reqMax reachable: reqMin 2 and
			// reqMax 5 give 2 to 5. A result of 0 makes this a weighted entry.
			this.reqCount = UnityEngine.Random.Range(_state.reqMin, _state.reqMax + 1);
			this.prob = _state.prob;
			this.didSpawn = 0;
		}

		public readonly int entityClassId;

		public readonly int reqCount;

		public readonly float prob;

		public int didSpawn;
	}
}
