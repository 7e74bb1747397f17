using UnityEngine;

/// <summary>
/// simple class for presenting a pulsing light in the scene
/// </summary>
public class vp_PulsingLight : MonoBehaviour {

	public float m_MinIntensity = 2.0f;
	public float m_MaxIntensity = 5.0f;

	public float m_Rate = 1.0f;

	Light m_Light = null;

	private void Start () {
		
		m_Light = GetComponent<Light>();
	}

	private void Update () {
	
		if (m_Light == null)
			return;

		// Abs of cos stays within 0..1, so intensity swings between min and max. At rate 1 it
		// peaks roughly every 3.14 seconds.
		m_Light.intensity = m_MinIntensity + Mathf.Abs(Mathf.Cos(Time.time * m_Rate) * (m_MaxIntensity - m_MinIntensity));
	
	}

}
