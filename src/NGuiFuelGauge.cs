/*
 * Turns the gauge about z to an angle between MinRotation and MaxRotation; Lerp clamps the
 * percentage, so with -90 and 90, 0.5 gives 0 degrees.
 */
using UnityEngine;

public class NGuiFuelGauge : MonoBehaviour
{
	public float CurrentPercentage
	{
		set
		{
			if (this.myTransform != null)
			{
				this.myTransform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, Mathf.Lerp(this.MinRotation, this.MaxRotation, value)));
			}
		}
	}

	public void Awake()
	{
		this.currentValue = 0f;
		this.myTransform = base.transform;
	}

	public float MinRotation;

	public float MaxRotation;

	protected Transform myTransform;

	protected float currentValue;

	protected float lastValue;
}
