using System.Collections.Generic;

/// <summary>An effect on an entity for a time: the changes it makes to the entity's stats.</summary>
public class Buff
{
	public BuffTimer Timer = BuffTimer.Null;

	public List<StatModifier> StatModifiers = new List<StatModifier>();
}
