using System.Collections.Generic;

/// <summary>How a buff class stands to the others: the ids of the buffs that override it.</summary>
public class MultiBuffDescriptor
{
	public List<string> Overrides;
}
