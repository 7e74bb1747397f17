/*
 * Jitters this object's local position and rotation with random offsets that shrink over time,
 * then restores the pose saved when the shake began. Each public trigger saves the current local
 * pose and sets a starting intensity and a per-second decay. LateUpdate applies the jitter each
 * frame and skips frames where GameManager.Instance is null or paused.
 */
using System.Runtime.CompilerServices;
using System;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	private bool isShaking;

	private float decreaseFactor;

	private float shakeIntensity;

	/// <summary>
	/// Holds the pose from the moment the shake started, and only while isShaking is true.
	/// </summary>
	private Vector3 originalPosition = Vector3.zero;

	private Quaternion originalRotation = Quaternion.identity;

	protected void LateUpdate()
	{
		if (GameManager.Instance == null)
		{
			return;
		}
		if (GameManager.Instance.IsPaused())
		{
			return;
		}
		if (this.isShaking)
		{
			Vector3 vector = UnityEngine.Random.insideUnitSphere * this.shakeIntensity;
			// The random z offset is dropped, so the shake moves only in the local x-y plane.
			base.transform.localPosition = this.originalPosition + new Vector3(vector.x, vector.y, 0f);
			// Each raw quaternion component is moved by up to 0.2 times the intensity.
			base.transform.localRotation = new Quaternion(this.originalRotation.x + UnityEngine.Random.Range(-this.shakeIntensity, this.shakeIntensity) * 0.2f, this.originalRotation.y + UnityEngine.Random.Range(-this.shakeIntensity, this.shakeIntensity) * 0.2f, this.originalRotation.z + UnityEngine.Random.Range(-this.shakeIntensity, this.shakeIntensity) * 0.2f, this.originalRotation.w + UnityEngine.Random.Range(-this.shakeIntensity, this.shakeIntensity) * 0.2f);
			// A shake lasts about intensity divided by decay in seconds. For example, Shake lasts
			// 0.012 / 0.06 = 0.2 s.
			this.shakeIntensity -= this.decreaseFactor * Time.deltaTime;
		}
		// Checked in the same frame as the decay, so the original pose comes back on the frame
		// when intensity reaches zero.
		if (this.isShaking && this.shakeIntensity <= 0f)
		{
			base.transform.localPosition = this.originalPosition;
			base.transform.localRotation = this.originalRotation;
			this.isShaking = false;
			this.shakeIntensity = 0f;
		}
	}

	public void ShakeTiny()
	{
		// A trigger is ignored during a running shake, so shakes never stack and the saved pose
		// stays the one from before the shake.
		if (this.isShaking)
		{
			return;
		}
		this.originalPosition = base.transform.localPosition;
		this.originalRotation = base.transform.localRotation;
		this.isShaking = true;
		this.shakeIntensity = 1.501E-03f;
		this.decreaseFactor = 0.045f;
	}

	public void Shake()
	{
		if (this.isShaking)
		{
			return;
		}
		this.originalPosition = base.transform.localPosition;
		this.originalRotation = base.transform.localRotation;
		this.isShaking = true;
		this.shakeIntensity = 0.012f;
		this.decreaseFactor = 0.06f;
	}

	public void ShakeBig()
	{
		if (this.isShaking)
		{
			return;
		}
		this.originalPosition = base.transform.localPosition;
		this.originalRotation = base.transform.localRotation;
		this.isShaking = true;
		this.shakeIntensity = 0.04f;
		this.decreaseFactor = 0.12f;
	}

	public void ShakeVeryBig()
	{
		if (this.isShaking)
		{
			return;
		}
		this.originalPosition = base.transform.localPosition;
		this.originalRotation = base.transform.localRotation;
		this.isShaking = true;
		this.shakeIntensity = 0.06f;
		this.decreaseFactor = 0.15f;
	}

	public void HordeShake()
	{
		// The horde variants decay more slowly. For example, HordeShake lasts 0.012 / 0.01 = 1.2
		// s, against 0.2 s for Shake.
		if (this.isShaking)
		{
			return;
		}
		this.originalPosition = base.transform.localPosition;
		this.originalRotation = base.transform.localRotation;
		this.isShaking = true;
		this.shakeIntensity = 0.012f;
		this.decreaseFactor = 0.01f;
	}

	public void HordeShakeBig()
	{
		if (this.isShaking)
		{
			return;
		}
		this.originalPosition = base.transform.localPosition;
		this.originalRotation = base.transform.localRotation;
		this.isShaking = true;
		this.shakeIntensity = 0.04f;
		this.decreaseFactor = 0.03f;
	}

	public void HordeShakeVeryBig()
	{
		if (this.isShaking)
		{
			return;
		}
		this.originalPosition = base.transform.localPosition;
		this.originalRotation = base.transform.localRotation;
		this.isShaking = true;
		this.shakeIntensity = 0.06f;
		this.decreaseFactor = 0.035f;
	}
}
