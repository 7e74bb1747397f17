/*
 * Scales a tree's parent LODGroup size by a factor chosen from the tree quality preference. Each
 * controller records the group's unscaled size once in OriginalSize and stays in the static
 * allGroups list while enabled, so SetLodScaleGlobal can push a new factor to every registered
 * tree; since the factor always multiplies OriginalSize, repeated calls do not compound.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeedTreeLODController : MonoBehaviour 
{
	private LODGroup theTreeLOD;
	/// <summary>
	/// Only controllers that found an LODGroup and are currently enabled stay in this list.
	/// </summary>
	public static List<SpeedTreeLODController> allGroups = new List<SpeedTreeLODController>();
	protected float LODScale = 1.0f;
	float OriginalSize = 1.0f;  //LODGroup.size

	void Start()
	{
		// OnEnable, which runs first, has already captured and registered the group.
		if (theTreeLOD != null)
		{
			return;
		}
		theTreeLOD = gameObject.GetComponentInParent<LODGroup>();
		if (theTreeLOD != null)
		{
			OriginalSize = theTreeLOD.size;
			allGroups.Add(this);
		}
	}

    protected void OnEnable()
    {
			   if (theTreeLOD == null)
			   {
			   // First enable: record the unscaled size before any factor is applied.
			   theTreeLOD = gameObject.GetComponentInParent<LODGroup>();
 			   if (theTreeLOD != null)
			   {
			   OriginalSize = theTreeLOD.size;
			   allGroups.Add(this);
			   }
			   }
			   else
			   {
			   // Re-enabled: OnDisable took the tree out of the list.
			   allGroups.Add(this);
			   }
            if (theTreeLOD == null)
                return;
			// Because theTreeLOD is already set, this call only rescales and never registers the
			// controller again.
			SetLODscale();
    }
    
    protected void OnDisable()
    {
        if (theTreeLOD == null)
        return;
		allGroups.Remove(this);                       
    }

	protected void OnDestroy()
	{
		if (theTreeLOD == null)
		return;
		// Remove does nothing if OnDisable already took it out.
		allGroups.Remove(this);
	}

	void SetLODscale(float scale)
	{
		if (theTreeLOD == null)
			return;
		theTreeLOD.size = OriginalSize * scale;
	}

	public static void SetLodScaleGlobal()
	{
		float LODScale;
			switch(GamePrefs.GetInt (EnumGamePrefs.OptionsTreeQuality))
			{
			case 0:
				LODScale = 0.26f; 
				break;
			case 1:
				LODScale = 0.54f; 
				break;
			case 2:
				LODScale = 1.55f; 
				break;
			case 3:
				LODScale = 5f; 
				break;
			default:
				// Other settings are read as a percentage: 150 gives 1.5, so the group grows to
				// 1.5 times OriginalSize.
				LODScale = ((float)GamePrefs.GetInt (EnumGamePrefs.OptionsTreeQuality)/ 100f); 
				break;
			}
		for(int i = 0; i < allGroups.Count; i++)
		{
			// Unity's overloaded null check also skips destroyed controllers.
			if (allGroups[i] != null)
				allGroups[i].SetLODscale(LODScale);
		}
    }

    private void SetLODscale()
    {
	   if (theTreeLOD == null)
		{
		theTreeLOD = gameObject.GetComponentInParent<LODGroup>();
		if (theTreeLOD != null)
		{
		OriginalSize = theTreeLOD.size;
		allGroups.Add(this);
		}
		}
        if (theTreeLOD == null)
           return;
			switch(GamePrefs.GetInt (EnumGamePrefs.OptionsTreeQuality))
			{
			case 0:
				LODScale = 0.26f; 
				break;
			case 1:
				LODScale = 0.54f; 
				break;
			case 2:
				LODScale = 1.55f; 
				break;
			case 3:
				LODScale = 5f; 
				break;
			default:
				LODScale = ((float)GamePrefs.GetInt (EnumGamePrefs.OptionsTreeQuality)/ 100f); 
				break;
			}
			if (theTreeLOD)
            theTreeLOD.size = OriginalSize * LODScale;
            
    }

}
