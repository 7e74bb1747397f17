using System.Collections.Generic;

/// <summary>
/// An entity that lives: it has stats and, when its class gives it any, utility AI packages.
/// </summary>
public class EntityAlive : Entity
{
	public EntityStats Stats = new EntityStats();

	/// <summary>The names of the utility AI packages the entity decides with.</summary>
	public List<string> AIPackages = new List<string>();
}
