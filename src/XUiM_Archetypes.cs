/*
 * Exposes the archetype names held by the Archetypes singleton; the current-archetype getter
 * always returns an empty string.
 */
using UnityEngine;


public class XUiM_Archetypes : XUiModel
{
	public XUiM_Archetypes()
	{
	}

	public string[] GetArchetypeNameList()
	{
		return Archetypes.Instance.GetArchetypeNames();
	}
	public string GetCurrentArchetype()
	{
		return string.Empty;
	}
	public void SetCurrentArchetype()
	{
	}

}
