/*
 * Holds one owner's skills as clones of the static AllSkills templates, keyed by int id;
 * GetSkillByName shows a key can be a name's string hash. GetSkill maps an item or block to its
 * action or crafting skill. The item-based ModifyValue applies that skill and then every eligible
 * passive or perk skill to one value. Read and Write carry the set through a binary stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


public class Skills
{
	/// <summary>
	/// Gives this instance its own Skill objects instead of the shared templates, each linked back
	/// through Parent.
	/// </summary>
	public Skills()
	{
		this.skillsById = new Dictionary<int, Skill>();
		foreach (int num in Skills.AllSkills.Keys)
		{
			this.skillsById[num] = Skills.AllSkills[num].Clone();
			this.skillsById[num].Parent = this;
		}
	}

	/// <summary>
	/// Keys are hash codes of the item's or block's skill group, and a block is found through
	/// Block.list by the item id. For crafting, a missing group falls back to the skill keyed by
	/// the hash of the localized "skillNameCrafting" text, so such an item still gets the general
	/// crafting skill. Returns null for an unknown item or when no key matches.
	/// </summary>
	public Skill GetSkill(int _itemId, bool _craftingSkill = false)
	{
		ItemClass forId = ItemClass.GetForId(_itemId);
		if (forId != null)
		{
			if (!forId.IsBlock())
			{
				if (!_craftingSkill)
				{
					if (this.skillsById.ContainsKey(forId.ActionSkillGroup.GetHashCode()))
					{
						this.skillsById[forId.ActionSkillGroup.GetHashCode()].Parent = this;
						return this.skillsById[forId.ActionSkillGroup.GetHashCode()];
					}
				}
				else
				{
					if (forId.CraftingSkillGroup != null && this.skillsById.ContainsKey(forId.CraftingSkillGroup.GetHashCode()))
					{
						this.skillsById[forId.CraftingSkillGroup.GetHashCode()].Parent = this;
						return this.skillsById[forId.CraftingSkillGroup.GetHashCode()];
					}
					int hashCode = Localization.Get("skillNameCrafting", false).GetHashCode();
					if (this.skillsById.ContainsKey(hashCode))
					{
						this.skillsById[hashCode].Parent = this;
						return this.skillsById[hashCode];
					}
				}
			}
			else
			{
				Block block = Block.list[forId.Id];
				if (block != null)
				{
					if (!_craftingSkill)
					{
						if (this.skillsById.ContainsKey(block.ActionSkillGroup.GetHashCode()))
						{
							this.skillsById[block.ActionSkillGroup.GetHashCode()].Parent = this;
							return this.skillsById[block.ActionSkillGroup.GetHashCode()];
						}
					}
					else
					{
						if (this.skillsById.ContainsKey(block.CraftingSkillGroup.GetHashCode()))
						{
							this.skillsById[block.CraftingSkillGroup.GetHashCode()].Parent = this;
							return this.skillsById[block.CraftingSkillGroup.GetHashCode()];
						}
						int hashCode2 = Localization.Get("skillNameCrafting", false).GetHashCode();
						if (this.skillsById.ContainsKey(hashCode2))
						{
							this.skillsById[hashCode2].Parent = this;
							return this.skillsById[hashCode2];
						}
					}
				}
			}
		}
		return null;
	}

	public Skill GetSkillByName(string name)
	{
		if (this.skillsById.ContainsKey(name.GetHashCode()))
		{
			return this.skillsById[name.GetHashCode()];
		}
		return null;
	}

	public Skill GetSkillById(int _id)
	{
		if (this.skillsById.ContainsKey(_id))
		{
			return this.skillsById[_id];
		}
		return null;
	}

	/// <summary>
	/// Applies the item's own skill first, then passes it as the caller so the loop skips it by
	/// name and it is not applied twice. Perks that require it can then fire. With no skill found,
	/// perks that have requirements stay off.
	/// </summary>
	public void ModifyValue(Skill.Effects _effect, ref float _value, int _itemId, bool _isCrafting = false)
	{
		Skill skill = this.GetSkill(_itemId, _isCrafting);
		if (skill != null)
		{
			skill.ModifyValue(_effect, ref _value);
		}
		this.ModifyValue(_effect, ref _value, skill);
	}

	/// <summary>
	/// Only unlocked passive or perk skills act. A perk that is not passive, has requirements and
	/// is not AlwaysFire fires only when the caller's name matches one of its required names,
	/// ignoring case. For example, a perk requiring "A" runs for caller "a" but never with a null
	/// caller.
	/// </summary>
	public void ModifyValue(Skill.Effects _effect, ref float _value, Skill _callingSkill = null)
	{
		foreach (Skill skill in this.skillsById.Values)
		{
			if (skill.IsPassive || skill.IsPerk)
			{
				if (_callingSkill != null && skill.Name == _callingSkill.Name)
				{
					continue;
				}
				if (!skill.IsLocked)
				{
					if (!skill.AlwaysFire && skill.SkillRequirements != null && skill.SkillRequirements.Count > 0 && skill.IsPerk && !skill.IsPassive)
					{
						bool flag = false;
						if (_callingSkill != null)
						{
							int j = 0;
							while (j < skill.SkillRequirements.Count)
							{
								if (_callingSkill.Name.ToLower().Equals(skill.SkillRequirements[j].SkillRequired.ToLower()))
								{
									flag = true;
									break;
								}
								j++;
							}
						}
						if (!flag)
						{
							continue;
						}
					}
					skill.ModifyValue(_effect, ref _value);
				}
			}
		}
	}

	public List<Skill> GetAllSkills()
	{
		return new List<Skill>(this.skillsById.Values);
	}

	/// <summary>
	/// Reads a count, then for each entry an id and the skill's data. A known id starts from a
	/// clone of its template, and an unknown id starts from a blank Skill. The entry is stored
	/// under the Id the skill reports after reading, replacing any skill with that id.
	/// </summary>
	public void Read(BinaryReader _reader, uint _version)
	{
		int num = _reader.ReadInt32();
		for (int i = 0; i < num; i++)
		{
			Skill skill = new Skill();
			int num2 = _reader.ReadInt32();
			if (Skills.AllSkills.ContainsKey(num2))
			{
				skill = Skills.AllSkills[num2].Clone();
			}
			skill.Read(_reader, _version);
			skill.Parent = this;
			if (this.skillsById.ContainsKey(skill.Id))
			{
				this.skillsById[skill.Id] = skill;
			}
			else
			{
				this.skillsById.Add(skill.Id, skill);
			}
			skill.RefreshRecipes();
		}
	}

	/// <summary>
	/// Writes the count directly, then each entry as an int id followed by the skill's data. The
	/// entries are buffered in a memory stream and appended as raw bytes, giving the layout Read
	/// expects.
	/// </summary>
	public void Write(BinaryWriter _writer)
	{
		int[] array = new int[this.skillsById.Count];
		this.skillsById.Keys.CopyTo(array, 0);
		MemoryStream memoryStream = new MemoryStream();
		BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
		_writer.Write(array.Length);
		for (int i = 0; i < array.Length; i++)
		{
			binaryWriter.Write(array[i]);
			this.skillsById[array[i]].Write(binaryWriter);
		}
		_writer.Write(memoryStream.ToArray());
	}

    public static int BaseExpToLevel = 100;
    public static int MaxLevel = 100;
    public static float ExpMultiplier = 1.02f;
    public static int SkillPointCostPerLevel;
    public static float SkillPointCostMultiplier;
    /// <summary>
    /// Template skills by id, cloned by the constructor and by Read for known ids.
    /// </summary>
    public static Dictionary<int, Skill> AllSkills = new Dictionary<int, Skill>();
    private Dictionary<int, Skill> skillsById;
    private Skill[] group;
    public EntityPlayer playerEntity;
}
