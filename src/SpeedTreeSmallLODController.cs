/*
 * Shrinks the parent LODGroup to a tenth of its recorded size, on enable or, failing that, on
 * Start. The group is captured only once, so later enables do not shrink it again.
 */
using UnityEngine;

public class SpeedTreeSmallLODController : MonoBehaviour 
{
	private LODGroup theTreeLOD;
	protected float LODScale = 1.0f;
	float OriginalSize = 1.0f;  //LODGroup.size

	void Start()
	{
		// OnEnable, which runs first, has already captured and scaled the group.
		if (theTreeLOD != null)
		{
			return;
		}
		theTreeLOD = gameObject.GetComponentInParent<LODGroup>();
		if (theTreeLOD != null)
		{
			OriginalSize = theTreeLOD.size;
			theTreeLOD.size =  0.1f * OriginalSize;
		}
	}

    protected void OnEnable()
    {
		if (theTreeLOD == null)
			{
			theTreeLOD = gameObject.GetComponentInParent<LODGroup>();
 			if (theTreeLOD != null)
			{
			OriginalSize = theTreeLOD.size;
			// With an original size of 20, the group ends at 2.
			theTreeLOD.size =  0.1f * OriginalSize;
			}
			}
		if (theTreeLOD == null)
            return;
    }
    
    protected void OnDisable()
    {
        if (theTreeLOD == null)
        return;                       
    }

}
