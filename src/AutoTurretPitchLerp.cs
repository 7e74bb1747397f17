using UnityEngine;

public class AutoTurretPitchLerp : MonoBehaviour
{
	public float Pitch
	{
		get
		{
			return this._pitch;
		}
		set
		{
			this._pitch = value;
		}
	}

	public bool IsTurning
	{
		get
		{
			return this._isTurning;
		}
		private set
		{
			this._isTurning = value;
		}
	}

	public void Init(DynamicProperties _properties)
	{
		if (_properties.Values.ContainsKey("turn_speed"))
		{
			this._turnSpeed = Utils.ParseFloat(_properties.Values["turn_speed"]);
		}
	}

	/// <summary>
	/// The cached transform is what UpdatePitch reads and writes.
	/// </summary>
	private void Awake()
	{
		this._transform = base.transform;
	}

	/// <summary>
	/// Each call moves the local pitch a fraction Time.deltaTime * _turnSpeed of the remaining gap
	/// toward BaseRotation.x + Pitch, e.g. 11.25 at 60 fps covers about 19% per call; y and z are
	/// set straight from BaseRotation.
	/// </summary>
	public void UpdatePitch()
	{
		this._transform.localRotation = Quaternion.Euler(Mathf.LerpAngle(this._transform.localRotation.eulerAngles.x, this.BaseRotation.x + this.Pitch, Time.deltaTime * this._turnSpeed), this.BaseRotation.y, this.BaseRotation.z);
		// Turning until the pitch is within a tenth of a degree of its target, across the 0/360 wrap too.
		this.IsTurning = Mathf.Abs(Mathf.DeltaAngle(this._transform.localRotation.eulerAngles.x, this.BaseRotation.x + this.Pitch)) > 0.1f;
	}

	public Vector3 BaseRotation = Vector3.zero;

	private Transform _transform;

	private float _pitch;

	private bool _isTurning;

	/// <summary>
	/// Kept when the properties have no turn_speed entry.
	/// </summary>
	private float _turnSpeed = 11.25f;
}
