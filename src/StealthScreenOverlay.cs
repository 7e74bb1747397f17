/*
 * Fades two screen overlays in and out each frame from the local player's stealth state. While
 * crouched, the hidden overlay shows when unnoticed and the sensed overlay shows in Alert. Each
 * overlay's intensity follows its own BlendTimer, which is aimed at 0 or 1 and ticked by frame
 * time, and the overlay is disabled while its value is 0.
 */
using System;
using UnityEngine;

public class StealthScreenOverlay : MonoBehaviour
{
	private BlendTimer sensedTimer = new BlendTimer(0.0f);

	private BlendTimer hiddenTimer = new BlendTimer(0.0f);

	public ScreenOverlay m_hiddenOverlay;

	public ScreenOverlay m_sensedOverlay;

	private EntityPlayerLocal player;

	private GameManager gm;

	public void Awake()
	{
		this.gm = UnityEngine.Object.FindObjectOfType<GameManager>();
	}

	public void Update()
	{
		// The player is found lazily because the world may not exist yet in Awake; until it does,
		// Update does nothing.
		if (this.player == null)
		{
			if (this.gm.World != null)
			{
				this.player = this.gm.World.GetLocalPlayer();
			}
		}
		if (this.player == null)
		{
			return;
		}
		AIDirector.StealthState stealthState = AIDirector.StealthState.None;
		// A standing player always counts as None, so both overlays fade out; a crouching player
		// reported as None is shown as Hidden.
		if (this.player.IsCrouching)
		{
			stealthState = this.player.StealthState;
			if (stealthState == AIDirector.StealthState.None)
			{
				stealthState = AIDirector.StealthState.Hidden;
			}
		}
		if (stealthState == AIDirector.StealthState.None || stealthState == AIDirector.StealthState.Attack)
		{
			// BlendTo is called only when the target changes, not on every frame.
			if (this.hiddenTimer.Target != 0f)
			{
				this.hiddenTimer.BlendTo(0f, 0.5f);
			}
			if (this.sensedTimer.Target != 0f)
			{
				this.sensedTimer.BlendTo(0f, 0.5f);
			}
		}
		else if (stealthState == AIDirector.StealthState.Hidden)
		{
			if (this.hiddenTimer.Target != 1f)
			{
				this.hiddenTimer.BlendTo(1f, 0.5f);
			}
			if (this.sensedTimer.Target != 0f)
			{
				this.sensedTimer.BlendTo(0f, 0.5f);
			}
		}
		else if (stealthState == AIDirector.StealthState.Alert)
		{
			if (this.hiddenTimer.Target != 0f)
			{
				this.hiddenTimer.BlendTo(0f, 0.5f);
			}
			if (this.sensedTimer.Target != 1f)
			{
				this.sensedTimer.BlendTo(1f, 0.5f);
			}
		}
		this.hiddenTimer.Tick(Time.deltaTime);
		this.sensedTimer.Tick(Time.deltaTime);
		this.m_hiddenOverlay.enabled = (this.hiddenTimer.Value > 0f);
		this.m_hiddenOverlay.intensity = this.hiddenTimer.Value;
		this.m_sensedOverlay.enabled = (this.sensedTimer.Value > 0f);
		this.m_sensedOverlay.intensity = this.sensedTimer.Value;
	}
}
