/*
 * Holds spawn entries and looks one up by group name, optionally narrowed to one daytime.
 */
using System;
using System.Collections.Generic;


public class BiomeSpawnEntityGroupList
{
	public BiomeSpawnEntityGroupList()
	{
	}

	/// <summary>
	/// A name like "G_X" looks for group G whose daytime is X. Enum.Parse throws if X is not an
	/// EDaytime name, and any part after a second underscore is ignored. Without a suffix, or with
	/// suffix Any, the first entry named G matches. Returns null when nothing matches.
	/// </summary>
	public BiomeSpawnEntityGroupData Find(string _entityGroupName)
	{
		EDaytime edaytime = EDaytime.Any;
		string[] array = _entityGroupName.Split(new char[]
		{
			'_'
		});
		if (array.Length > 1)
		{
			_entityGroupName = array[0];
			edaytime = (EDaytime)Enum.Parse(typeof(EDaytime), array[1]);
		}
		for (int i = 0; i < this.list.Count; i++)
		{
			if (this.list[i].entityGroupRefName.Equals(_entityGroupName))
			{
				if (edaytime != EDaytime.Any)
				{
					if (edaytime != this.list[i].daytime)
					{
						continue;
					}
				}
				return this.list[i];
			}
		}
		return null;
	}

	public List<BiomeSpawnEntityGroupData> list = new List<BiomeSpawnEntityGroupData>();
}
