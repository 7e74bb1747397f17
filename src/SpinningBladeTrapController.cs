/*
 * Drives a block-mounted spinning blade each frame from the block's damage and an on/off flag.
 * Update reads the block at BlockPosition, turns its damage into HealthRatio, and moves a private
 * state machine from NONE through IDLE (a staggered start delay) and SPIN_SPEED_UP into a fast,
 * medium or slow spin chosen by health, then through SPIN_SLOW_DOWN back to NONE. Every assignment
 * to State first runs UpdateSoundLoop, which swaps the broadcast sound loops and resets timers for
 * the state being entered. The blade's pitch and spin speed both shrink with health, and
 * DamageSelf writes wear back into the same block. Init reads tuning values once per
 * initialization, and Cleanup resets the runtime state so Init can run again.
 */
using System;
using UnityEngine;

public class SpinningBladeTrapController : MonoBehaviour {
	public Transform BladeControllerTransform;

	public SpinningBladeTrapBladeController BladeController;

	public Vector3i BlockPosition;

	/// <summary>
	/// Share of the block's durability left, 1 when undamaged. Update and DamageSelf set it from
	/// block damage, and any change re-picks the spin state through RefreshSoundLoop.
	/// </summary>
	private float healthRatio = 1f;
	private bool bIsOn;
	private bool lastIsOn;
	/// <summary>
	/// Top spin speed in degrees per second, because Update subtracts spinningCW times the frame
	/// time from the blade's yaw.
	/// </summary>
	private float maxSpinningCW = 720f;
	/// <summary>
	/// Seconds of spin-up, and also the divisor of CurrentSpeedRatio in every state.
	/// </summary>
	private float spinningSpeedUpTime = 5f;
	/// <summary>
	/// Seconds the countdown timer starts from when SPIN_SLOW_DOWN is entered.
	/// </summary>
	private float spinningSlowDownTime = 7.5f;
	/// <summary>
	/// Upper bound in seconds, which Init scales by a pseudo-random factor in [0, 1).
	/// </summary>
	private float startDelay = 0.5f;
	/// <summary>
	/// Blade pitch at zero health; higher health tilts it toward -90.
	/// </summary>
	private float bladeMinAngleY = -65f;
	private string turnOnSound = "dew_medic_tent_up";
	private string idleLoopSound = "dew_medic_tent_spin_loop";
	private string spinFastLoopSound = "dew_medic_tent_spin_fast_loop";
	private string spinMediumLoopSound = "dew_medic_tent_spin_medium_loop";
	private string spinSlowLoopSound = "dew_medic_tent_spin_slow_loop";

	private float spinningCW;
	private float spinningSpeedUpTimer;
	private float startDelayTimer;
	/// <summary>
	/// Health ratio at or below which the top spin speed is scaled down and SPIN_MEDIUM gives way
	/// to SPIN_SLOW. It is 0.5 unless Init sets it.
	/// </summary>
	private float throwsSparksRangeLimit;
	/// <summary>
	/// Health ratio below which the trap does not start and its spin speed is forced to 0. It is
	/// 0.25 unless Init sets it.
	/// </summary>
	private float noElectricityRangeLimit;
	private STATE state;
	/// <summary>
	/// Fractional damage carried between DamageSelf calls until it reaches a whole point.
	/// </summary>
	private float damageBuffer;
	/// <summary>
	/// Chunk holding BlockPosition, looked up on the first DamageSelf call and then kept.
	/// </summary>
	private Chunk chunk;
	private bool initialized;

	public float HealthRatio {
		get {
			return healthRatio;
		}
		set {
			float previousHealthRatio = healthRatio;
			healthRatio = value;
			if (healthRatio != previousHealthRatio) {
				RefreshSoundLoop();
			}
		}
	}

	public float CurrentSpeedRatio {
		get {
			// Quadratic ease: a timer of 2.5 out of 5 gives 0.25. In slow-down the timer can
			// exceed spinningSpeedUpTime (7.5 / 5 gives 2.25), but Mathf.Lerp clamps that to 1.
			return (spinningSpeedUpTimer / spinningSpeedUpTime) * (spinningSpeedUpTimer / spinningSpeedUpTime);
		}
	}

	public bool IsOn {
		get {
			return bIsOn;
		}
		set {
			lastIsOn = bIsOn;
			bIsOn = value;
			// Forwards the flag to BladeController, so BladeController must be assigned before
			// IsOn is set.
			BladeController.IsOn = value;
		}
	}

	private enum STATE {
		NONE,
		IDLE,
		SPIN_SPEED_UP,
		SPIN_FAST,
		SPIN_MEDIUM,
		SPIN_SLOW,
		SPIN_SLOW_DOWN
	}

	private STATE State {
		get {
			return state;
		}
		set {
			// Runs before the field is written, so inside UpdateSoundLoop State still reads the
			// old value. There is no equality check here, so the entry actions run on every
			// assignment.
			UpdateSoundLoop(state, value);
			state = value;
		}
	}

	public void Init(DynamicProperties _properties) {
		// Repeated calls are ignored until Cleanup clears initialized.
		if (initialized) {
			return;
		}

		initialized = true;

		// Both ratios are clamped to [0, 1], and a missing key keeps the default.
		if (_properties.Values.ContainsKey("ThrowsSparksRangeRatio")) {
			throwsSparksRangeLimit = Mathf.Clamp01(Utils.ParseFloat(_properties.Values["ThrowsSparksRangeRatio"]));
		} else {
			throwsSparksRangeLimit = 0.5f;
		}

		if (_properties.Values.ContainsKey("NoElectricityRangeRatio")) {
			noElectricityRangeLimit = Mathf.Clamp01(Utils.ParseFloat(_properties.Values["NoElectricityRangeRatio"]));
		} else {
			noElectricityRangeLimit = 0.25f;
		}

		if (_properties.Values.ContainsKey("TurnOnSound")) {
			turnOnSound = _properties.Values["TurnOnSound"];
		}

		if (_properties.Values.ContainsKey("IdleLoopSound")) {
			idleLoopSound = _properties.Values["IdleLoopSound"];
		}

		if (_properties.Values.ContainsKey("SpinSlowSound")) {
			spinSlowLoopSound = _properties.Values["SpinSlowSound"];
		}

		if (_properties.Values.ContainsKey("SpinMediumSound")) {
			spinMediumLoopSound = _properties.Values["SpinMediumSound"];
		}

		if (_properties.Values.ContainsKey("SpinFastSound")) {
			spinFastLoopSound = _properties.Values["SpinFastSound"];
		}

		if (BladeController != null) {
			BladeController.Init(_properties);	
		}

		// Scales the delay by a pseudo-random factor seeded from the blade position's text, so
		// traps at different positions start out of step.
		startDelay = (float)(new System.Random(BladeControllerTransform.position.ToCultureInvariantString().GetHashCode())).NextDouble() * startDelay;
	}

	public void DamageSelf(float damage) {
		// Worked case: three calls of 0.4 apply nothing, nothing, then 1 point. The 0.2 left over
		// is dropped when the buffer resets.
		this.damageBuffer += damage;

		if (this.damageBuffer < 1f) {
			return;
		}

		int damageToApply = (int)this.damageBuffer;
		this.damageBuffer = 0;

		var world = GameManager.Instance.World;

		if (chunk == null) {
			chunk = (Chunk)world.GetChunkFromWorldPos(BlockPosition);
		}

		BlockValue blockValue = world.GetBlock(BlockPosition);
		// Health is taken from the damage stored before this hit; Update recomputes it from the
		// block on the next frame.
		HealthRatio = 1f - blockValue.damage / (float)blockValue.Block.MaxDamage;

		// Stored damage is capped at the block's MaxDamage and never goes below 0.
		blockValue.damage = (int)Mathf.Clamp(blockValue.damage + damageToApply, 0, blockValue.Block.MaxDamage);

		world.SetBlock(chunk.ClrIdx, BlockPosition, blockValue, false, false);
	}

	/// <summary>
	/// The three spin loops and the idle loop; the turn-on sound is not stopped here.
	/// </summary>
	public void StopAllSounds() {
		Audio.Manager.BroadcastStop(BlockPosition.ToVector3(), idleLoopSound);
		Audio.Manager.BroadcastStop(BlockPosition.ToVector3(), spinFastLoopSound);
		Audio.Manager.BroadcastStop(BlockPosition.ToVector3(), spinMediumLoopSound);
		Audio.Manager.BroadcastStop(BlockPosition.ToVector3(), spinSlowLoopSound);
	}

	private void UpdateSoundLoop(STATE _previousState, STATE _newState) {
		switch(_newState){
			case STATE.IDLE:
				// The start delay in IDLE is counted again from zero.
				startDelayTimer = 0f;
				break;
			case STATE.SPIN_SPEED_UP:
				// Stopping the loops first keeps the idle loop from slow-down playing under the
				// turn-on sound.
				StopAllSounds();
				Audio.Manager.BroadcastPlay(BlockPosition.ToVector3(), turnOnSound);
				break;
			case STATE.SPIN_FAST:
				Audio.Manager.BroadcastStop(BlockPosition.ToVector3(), spinMediumLoopSound);
				Audio.Manager.BroadcastStop(BlockPosition.ToVector3(), spinSlowLoopSound);
				Audio.Manager.BroadcastPlay(BlockPosition.ToVector3(), spinFastLoopSound);
				// Each spin state sets spinningCW to full speed on entry. Update recomputes it
				// from health and CurrentSpeedRatio on the following frame.
				spinningCW = maxSpinningCW;
				break;
			case STATE.SPIN_MEDIUM:
				Audio.Manager.BroadcastStop(BlockPosition.ToVector3(), spinFastLoopSound);
				Audio.Manager.BroadcastStop(BlockPosition.ToVector3(), spinSlowLoopSound);
				Audio.Manager.BroadcastPlay(BlockPosition.ToVector3(), spinMediumLoopSound);
				spinningCW = maxSpinningCW;
				break;
			case STATE.SPIN_SLOW:
				Audio.Manager.BroadcastStop(BlockPosition.ToVector3(), spinFastLoopSound);
				Audio.Manager.BroadcastStop(BlockPosition.ToVector3(), spinMediumLoopSound);
				Audio.Manager.BroadcastPlay(BlockPosition.ToVector3(), spinSlowLoopSound);
				spinningCW = maxSpinningCW;
				break;
			case STATE.SPIN_SLOW_DOWN:
				StopAllSounds();
				Audio.Manager.BroadcastPlay(BlockPosition.ToVector3(), idleLoopSound);
				// Slow-down counts this timer down from 7.5 s, so the speed multiplier stays 1
				// until the timer drops below 5 s.
				spinningSpeedUpTimer = spinningSlowDownTime;

				// A trap that winds down below the no-electricity limit throws sparks once as it
				// enters slow-down.
				if (HealthRatio <= noElectricityRangeLimit) {
					ThrowSparks();
				}
				break;
			case STATE.NONE:
				StopAllSounds();
				break;
		}
	}

	private void Update() {
		var world = GameManager.Instance.World;

		BlockValue blockValue = world.GetBlock(this.BlockPosition);

		// At a type 0 block, no health, state, sound or rotation update happens this frame.
		if(blockValue.type == 0) {
			return;
		}

		HealthRatio = 1f - blockValue.damage / (float)blockValue.Block.MaxDamage;
		STATE newState = GetStateBasedOnCondition();

		// A state change made here ends the frame early, so the blade rotation is not updated on
		// that frame.
		if (newState != State) {
			State = newState;
			return;
		}

		switch (State) {
			case STATE.NONE:
				if (IsOn) {
					// Below the no-electricity limit, a switched-on trap stays in NONE.
					if (HealthRatio >= noElectricityRangeLimit) {
						State = STATE.IDLE;
					}
				}
				break;
			case STATE.IDLE:
				// IDLE waits out startDelay, and spin-up then ramps from a zeroed timer.
				if (startDelayTimer < startDelay) {
					startDelayTimer += Time.deltaTime;
				} else {
					spinningSpeedUpTimer = 0f;
					State = STATE.SPIN_SPEED_UP;
				}
				break;
			case STATE.SPIN_SPEED_UP:
				// Speed is recomputed only while below the maximum. Example with defaults: health
				// 0.4 caps speed at 720 × 0.8 = 576, reached as CurrentSpeedRatio nears 1. At 0.25
				// or below the speed is 0.
				if (spinningCW < maxSpinningCW) {
					if (HealthRatio > throwsSparksRangeLimit) {
							spinningCW = Mathf.Lerp(0, maxSpinningCW, CurrentSpeedRatio);
					} else {
						spinningCW = Mathf.Lerp(0, maxSpinningCW * (Mathf.Clamp(HealthRatio, 0f, throwsSparksRangeLimit) * 2f), CurrentSpeedRatio);

						if (HealthRatio <= noElectricityRangeLimit) {
							spinningCW = 0;
						}
					}
				}

				// The timer advances after the speed is computed, so the first spin-up frame runs
				// at ratio 0.
				spinningSpeedUpTimer += Time.deltaTime;

				spinningSpeedUpTimer = Mathf.Clamp(spinningSpeedUpTimer, 0f, spinningSpeedUpTime);

				// Only a finished spin-up hands over to the health-based spin state.
				if (spinningSpeedUpTimer >= spinningSpeedUpTime) {
					RefreshSoundLoop();
				}

				// Switching off during spin-up enters slow-down, which resets the timer to the
				// slow-down time.
				if (!IsOn) {
					State = STATE.SPIN_SLOW_DOWN;
				}
				break;
			case STATE.SPIN_FAST:
			case STATE.SPIN_MEDIUM:
			case STATE.SPIN_SLOW:
				// Top speed follows health while spinning, below the spark limit too.
				if (HealthRatio > throwsSparksRangeLimit) {
						spinningCW = Mathf.Lerp(0, maxSpinningCW, CurrentSpeedRatio);
				} else {
					spinningCW = Mathf.Lerp(0, maxSpinningCW * (Mathf.Clamp(HealthRatio, 0f, throwsSparksRangeLimit) * 2f), CurrentSpeedRatio);

					if (HealthRatio <= noElectricityRangeLimit) {
						spinningCW = 0;
					}
				}

				if (!IsOn) {
					State = STATE.SPIN_SLOW_DOWN;
				}
				break;
			case STATE.SPIN_SLOW_DOWN:
				// Each frame multiplies the remaining speed by CurrentSpeedRatio, so the decay
				// compounds: below 5 s, a ratio of 0.25 quarters whatever speed is left.
				spinningSpeedUpTimer -= Time.deltaTime;
				spinningSpeedUpTimer = Mathf.Clamp(spinningSpeedUpTimer, 0f, spinningSlowDownTime);

				spinningCW = Mathf.Lerp(0f, spinningCW, CurrentSpeedRatio);
				if (spinningSpeedUpTimer <= 0f) {
					State = STATE.NONE;
				}

				// Switching back on mid slow-down restarts spin-up without zeroing
				// spinningSpeedUpTimer, so the ramp resumes from the remaining timer value.
				if (IsOn) {
					if (HealthRatio >= noElectricityRangeLimit) {
						State = STATE.SPIN_SPEED_UP;
					}
				}
				break;
		}

		float angleY = -90f;
		// Pitch follows health up to twice throwsSparksRangeLimit. With defaults, health 0.5 or
		// more gives -90, 0.25 gives -77.5 and 0 gives -65.
		angleY = Mathf.Lerp(bladeMinAngleY, angleY, Mathf.Clamp(HealthRatio, 0f, throwsSparksRangeLimit) * 2f);

		// Yaw turns by spinningCW degrees per second, and roll is always reset to 0.
		BladeControllerTransform.localRotation = Quaternion.Euler(angleY, BladeControllerTransform.localRotation.eulerAngles.y - spinningCW * Time.deltaTime, 0f);
	}

	private void RefreshSoundLoop() {

		// Only a running trap is re-evaluated here, so in NONE, IDLE and SPIN_SLOW_DOWN health
		// changes leave the state alone.
		if(State == STATE.SPIN_SPEED_UP || State == STATE.SPIN_FAST || State == STATE.SPIN_MEDIUM || State == STATE.SPIN_SLOW) {
			var newState = GetWorkingStateBasedOnHealth();

			if (newState != State) {
				State = newState;
			}
		}
	}

	private STATE GetStateBasedOnCondition() {
		// While spinning, with defaults: 0.75 and up fast, 0.5 to 0.75 medium, 0.25 to 0.5 slow.
		// Otherwise, off or below 0.25 the current state is kept, so a start goes through idle
		// and spin-up.
		if (bIsOn && (State == STATE.SPIN_FAST || State == STATE.SPIN_MEDIUM || State == STATE.SPIN_SLOW)) {
			if (HealthRatio >= 0.75f) {
				return STATE.SPIN_FAST;
			} else if (HealthRatio < 0.75f && HealthRatio >= throwsSparksRangeLimit) {
				return STATE.SPIN_MEDIUM;
			} else if (HealthRatio < throwsSparksRangeLimit && HealthRatio >= noElectricityRangeLimit) {
				return STATE.SPIN_SLOW;
			}
		}

		return this.State;
	}

	private STATE GetWorkingStateBasedOnHealth() {
		// With defaults, health 0.6 gives SPIN_MEDIUM and 0.1 gives SPIN_SLOW_DOWN for a running
		// trap. The 0.75 boundary is fixed, while the lower two come from Init.
		if (bIsOn) {
			if (HealthRatio >= 0.75f) {
				return STATE.SPIN_FAST;
			} else if (HealthRatio < 0.75f && HealthRatio >= throwsSparksRangeLimit) {
				return STATE.SPIN_MEDIUM;
			} else if (HealthRatio < throwsSparksRangeLimit && HealthRatio >= noElectricityRangeLimit) {
				return STATE.SPIN_SLOW;
			} else if(HealthRatio < noElectricityRangeLimit && this.State == STATE.NONE) {
				return STATE.NONE;
			} else {
				return STATE.SPIN_SLOW_DOWN;
			}
		} else {
			return State;
		}
	}

	private void ThrowSparks() {
		// Particle brightness is half the light level at the block.
		float lightBrightness = GameManager.Instance.World.GetLightBrightness(World.worldToBlockPos(BlockPosition.ToVector3()));
		lightBrightness /= 2f;
		// Both effects sit 0.25 above the trap and are parented to this object's transform.
		ParticleEffect pe = new ParticleEffect("spinning_blade_metal_sparks", new Vector3(0f, 0.25f, 0f), lightBrightness, new Color(1f, 1f, 1f, 0.3f), null, base.transform, false);
		GameManager.Instance.SpawnParticleEffectServer(pe, -1);

		ParticleEffect interactiveEffect = new ParticleEffect("spinning_blade_electric_sparks", new Vector3(0f, 0.25f, 0f), lightBrightness, new Color(1f, 1f, 1f, 0.3f), "Spark", base.transform, false);

		GameManager.Instance.SpawnParticleEffectServer(interactiveEffect, -1);
	}

	void OnDestroy() {
		Cleanup();
	}

	public void Cleanup() {
		StopAllSounds();
		// Setting IsOn to false also switches off BladeController.
		IsOn = false;
		lastIsOn = false;
		// Writes the field directly and so bypasses UpdateSoundLoop; the sounds were already
		// stopped above.
		state = STATE.NONE;
		spinningCW = 0;
		spinningSpeedUpTimer = 0;
		// Clearing initialized lets a later Init call read the properties again.
		this.initialized = false;
	}
}
