/*
 * Sets up the local player's object on Awake. It wraps each child camera in a LocalPlayerCamera,
 * marking the first as primary, enables the renderers of named overlay transforms under the player
 * camera, and then reports the entity to LocalPlayerManager. While enabled it listens for changes
 * to the set of local players and re-stacks its cameras' depths by player index. Start triggers a
 * refresh and then polls each frame until the avatar controller exists. OnDestroy refreshes again
 * and reports the entity as destroyed.
 */
using System.Collections;
using UnityEngine;

public class LocalPlayer : MonoBehaviour
{
	private int localPlayerId;

	private AvatarLocalPlayerController avatarController;

	private EntityPlayerLocal m_cachedEntityPlayerLocal;

	private LocalPlayerUI m_cachedLocalPlayerUI;

	private bool m_fpv = true;

	public bool fpv
	{
		get
		{
			return m_fpv;
		}
		set
		{
			m_fpv = value;
		}
	}

	public Transform armsMeshRightHandTransform
	{
		get
		{
			// Unity's bool conversion is false for a missing or destroyed controller, so this
			// returns null until Start has found the controller or after it is gone.
			if ((bool)(Object)avatarController)
			{
				return avatarController.FPSArms.Parts.RightHand;
			}
			return null;
		}
	}

	public Transform bodyMeshRightHandTransform
	{
		get
		{
			if ((bool)(Object)avatarController)
			{
				return avatarController.CharacterBody.Parts.RightHand;
			}
			return null;
		}
	}

	public EntityPlayerLocal entityPlayerLocal
	{
		get
		{
			return m_cachedEntityPlayerLocal;
		}
		private set
		{
			m_cachedEntityPlayerLocal = value;
		}
	}

	public LocalPlayerUI playerUI
	{
		get
		{
			return m_cachedLocalPlayerUI;
		}
		private set
		{
			m_cachedLocalPlayerUI = value;
		}
	}

	private void Awake()
	{
		avatarController = GetComponentInChildren<AvatarLocalPlayerController>();
		entityPlayerLocal = GetComponent<EntityPlayerLocal>();
		playerUI = LocalPlayerUI.GetUIForPlayer(entityPlayerLocal);
		int num = 0;
		Camera[] componentsInChildren = GetComponentsInChildren<Camera>();
		foreach (Camera camera in componentsInChildren)
		{
			// AddComponent runs the new camera's Awake immediately on an active object. playerUI
			// is then replaced with the UI looked up for this entity, and only the first camera
			// found becomes primary.
			LocalPlayerCamera localPlayerCamera = camera.gameObject.AddComponent<LocalPlayerCamera>();
			localPlayerCamera.playerUI = playerUI;
			if (num++ == 0)
			{
				localPlayerCamera.primaryPlayerCamera = true;
			}
		}
		// Each named overlay is optional except the player camera itself. A missing child yields
		// null and is skipped by EnableRendererForAllCameras.
		Transform transform = entityPlayerLocal.playerCamera.transform;
		Transform transform2 = transform.Find("DroneCameraPivot");
		if (transform2 != null)
		{
			EnableRendererForAllCameras(transform2.Find("DroneCamera"));
		}
		Transform transform4 = transform.Find("WeaponSilencerMuzzle");
		if (transform4 != null)
		{
			MeshRenderer component = transform4.GetComponent<MeshRenderer>();
			component.material.SetInt("_ColorMask", 8);
			EnableRendererForAllCameras(transform4);
		}
		EnableRendererForAllCameras(transform.Find("WeaponMuzzle"));
		EnableRendererForAllCameras(transform.Find("WeaponMuzzleSSAO"));
		EnableRendererForAllCameras(transform.Find("WeaponBlock"));
		EnableRendererForAllCameras(transform.Find("WeaponBlockExpensive"));
		EnableRendererForAllCameras(transform.Find("CenterDot"));
		// The manager is told about the entity only after the cameras and overlays are ready.
		LocalPlayerManager.LocalPlayerEntityCreated(entityPlayerLocal);
	}

	/// <summary>The renderers under _t (a muzzle flash, the crosshair dot) draw for every camera of the player; a missing transform is skipped.</summary>
	private void EnableRendererForAllCameras(Transform _t)
	{
		if (_t == null)
		{
			return;
		}
		foreach (Renderer renderer in _t.GetComponentsInChildren<Renderer>(true))
		{
			renderer.enabled = true;
		}
	}

	private IEnumerator Start()
	{
		RefreshLocalPlayers();
		// The avatar may be attached after Awake, so lookups are retried once per frame. The
		// right-hand properties stay null until this loop ends.
		while ((Object)avatarController == (Object)null)
		{
			yield return null;
			avatarController = GetComponentInChildren<AvatarLocalPlayerController>();
		}
	}

	private void OnEnable()
	{
		LocalPlayerManager.OnLocalPlayersChanged += HandleActiveLocalPlayersChanged;
	}

	private void OnDisable()
	{
		LocalPlayerManager.OnLocalPlayersChanged -= HandleActiveLocalPlayersChanged;
	}

	private void RefreshLocalPlayers()
	{
		LocalPlayerManager.LocalPlayersChanged();
	}

	private void HandleActiveLocalPlayersChanged()
	{
		int num = 0;
		Camera[] componentsInChildren = GetComponentsInChildren<Camera>();
		foreach (Camera camera in componentsInChildren)
		{
			// Player cameras get depths from -1 upward in 0.01 steps, with two slots per player.
			// For example, player 1's second camera gets -1 + 3 × 0.01 = -0.97. This keeps them
			// below the UI camera depths of about 0.9 that LocalPlayerCamera uses. A third camera
			// for a player would share a depth with the next player's first camera.
			camera.depth = -1f + (float)(playerUI.playerIndex * 2 + num++) * 0.01f;
		}
	}

	private void OnDestroy()
	{
		// OnDisable has already unsubscribed this object when Unity calls OnDestroy, so the
		// refresh reaches only the remaining players.
		RefreshLocalPlayers();
		LocalPlayerManager.LocalPlayerEntityDestroyed(entityPlayerLocal);
	}
}
