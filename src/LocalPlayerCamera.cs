/*
 * Sizes and orders one camera for split-screen play. Whenever the set of local players or the
 * split-screen mode changes, it computes a preset index from the mode, the player count and this
 * camera's player index. It then applies the matching viewport rect. Cameras under a LocalPlayer
 * also get a scaled field of view, while UI cameras re-anchor their UIRects and take a depth that
 * puts them above the player cameras. The primary player camera forwards OnPreCull to
 * LocalPlayerManager, and every camera raises PreCull and PreRender for subscribers.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class LocalPlayerCamera : MonoBehaviour
{
	/// <summary>
	/// A row-major table indexed by GetCameraPresetIndex. It must stay aligned entry for entry with
	/// fieldOfViewModifier.
	/// </summary>
	private static readonly Rect[] cameraPresets = new Rect[32]
	{
		new Rect(0f, 0f, 1f, 1f),
		new Rect(0f, 0f, 0f, 0f),
		new Rect(0f, 0f, 0f, 0f),
		new Rect(0f, 0f, 0f, 0f),
		new Rect(0f, 0.5f, 1f, 0.5f),
		new Rect(0f, 0f, 1f, 0.5f),
		new Rect(0f, 0f, 0f, 0f),
		new Rect(0f, 0f, 0f, 0f),
		new Rect(0f, 0.5f, 1f, 0.5f),
		new Rect(0f, 0f, 0.5f, 0.5f),
		new Rect(0.5f, 0f, 0.5f, 0.5f),
		new Rect(0f, 0f, 0f, 0f),
		new Rect(0f, 0.5f, 0.5f, 0.5f),
		new Rect(0.5f, 0.5f, 0.5f, 0.5f),
		new Rect(0f, 0f, 0.5f, 0.5f),
		new Rect(0.5f, 0f, 0.5f, 0.5f),
		new Rect(0f, 0f, 1f, 1f),
		new Rect(0f, 0f, 0f, 0f),
		new Rect(0f, 0f, 0f, 0f),
		new Rect(0f, 0f, 0f, 0f),
		new Rect(0f, 0f, 0.5f, 1f),
		new Rect(0.5f, 0f, 0.5f, 1f),
		new Rect(0f, 0f, 0f, 0f),
		new Rect(0f, 0f, 0f, 0f),
		new Rect(0f, 0f, 0.5f, 1f),
		new Rect(0.5f, 0.5f, 0.5f, 0.5f),
		new Rect(0.5f, 0f, 0.5f, 0.5f),
		new Rect(0f, 0f, 0f, 0f),
		new Rect(0f, 0.5f, 0.5f, 0.5f),
		new Rect(0.5f, 0.5f, 0.5f, 0.5f),
		new Rect(0f, 0f, 0.5f, 0.5f),
		new Rect(0.5f, 0f, 0.5f, 0.5f)
	};

	private static readonly float disabledFovHack = 0.6f;

	private static readonly float doubleFovHack = 1.2f;

	/// <summary>
	/// Multiplies Constants.cDefaultCameraFieldOfView for player cameras under the same preset
	/// index. A value of 0.6 gives a field of view of 0.6 × default.
	/// </summary>
	private static readonly float[] fieldOfViewModifier = new float[32]
	{
		1f,
		0f,
		0f,
		0f,
		disabledFovHack,
		disabledFovHack,
		0f,
		0f,
		disabledFovHack,
		1f,
		1f,
		0f,
		1f,
		1f,
		1f,
		1f,
		1f,
		0f,
		0f,
		0f,
		doubleFovHack,
		doubleFovHack,
		0f,
		0f,
		doubleFovHack,
		1f,
		1f,
		0f,
		1f,
		1f,
		1f,
		1f
	};

	private Camera _camera;

	private EntityPlayerLocal m_cachedEntityPlayerLocal;

	private LocalPlayer m_cachedLocalPlayer;

	private LocalPlayerUI m_cachedLocalPlayerUI;

	[HideInInspector]
	public bool primaryPlayerCamera;

	[HideInInspector]
	public int uiChildIndex;

	[HideInInspector]
	public float defaultCameraFieldOfView = 60f;

	public event System.Action<LocalPlayerCamera> PreCull;

	public event System.Action<LocalPlayerCamera> PreRender;

	/// <summary>
	/// With M = MAX_LOCAL_PLAYER_COUNT, mode 1 with two players and player index 1 gives M·M + M +
	/// 1. It returns -1 when any argument is out of range.
	/// </summary>
	private static int GetCameraPresetIndex(int splitScreenMode, int localPlayersCount, int playerIndex)
	{
		// With no local players, the first preset applies whatever the mode or index.
		if (localPlayersCount == 0)
		{
			return 0;
		}
		if (splitScreenMode >= 0 && splitScreenMode < LocalPlayerManager.MAX_SPLIT_SCREEN_MODE && localPlayersCount > 0 && localPlayersCount <= LocalPlayerManager.MAX_LOCAL_PLAYER_COUNT && playerIndex >= 0 && playerIndex < LocalPlayerManager.MAX_LOCAL_PLAYER_COUNT)
		{
			return splitScreenMode * LocalPlayerManager.MAX_LOCAL_PLAYER_COUNT * LocalPlayerManager.MAX_LOCAL_PLAYER_COUNT + (localPlayersCount - 1) * LocalPlayerManager.MAX_LOCAL_PLAYER_COUNT + playerIndex;
		}
		return -1;
	}

	/// <summary>
	/// True for cameras under a LocalPlayer.
	/// </summary>
	private bool isPlayerCamera()
	{
		return (Object)m_cachedLocalPlayer != (Object)null;
	}

	public LocalPlayerUI playerUI
	{
		get
		{
			return m_cachedLocalPlayerUI;
		}
		set
		{
			m_cachedLocalPlayerUI = value;
		}
	}

	public EntityPlayerLocal entityPlayerLocal => m_cachedEntityPlayerLocal;

	private void Awake()
	{
		_camera = GetComponent<Camera>();
		m_cachedLocalPlayerUI = GetComponentInParent<LocalPlayerUI>();
		m_cachedEntityPlayerLocal = GetComponentInParent<EntityPlayerLocal>();
		m_cachedLocalPlayer = GetComponentInParent<LocalPlayer>();
		defaultCameraFieldOfView = Constants.cDefaultCameraFieldOfView;
	}

	private void OnEnable()
	{
		// Player cameras skip this step. Their playerUI is set after Awake by LocalPlayer, and
		// they take depth from LocalPlayer rather than uiChildIndex.
		if (!isPlayerCamera())
		{
			playerUI.UpdateChildCameraIndices();
		}
		LocalPlayerManager.OnLocalPlayersChanged += HandleActiveLocalPlayersChanged;
		LocalPlayerManager.OnSplitScreenModeChanged += HandleSplitScreenModeChanged;
	}

	private void OnDisable()
	{
		LocalPlayerManager.OnLocalPlayersChanged -= HandleActiveLocalPlayersChanged;
		LocalPlayerManager.OnSplitScreenModeChanged -= HandleSplitScreenModeChanged;
	}

	private void HandleSplitScreenModeChanged(SplitScreenMode splitScreenMode)
	{
		UpdateCameraOnLocalPlayerChange();
	}

	private void HandleActiveLocalPlayersChanged()
	{
		UpdateCameraOnLocalPlayerChange();
	}

	private void UpdateCameraOnLocalPlayerChange()
	{
		// A camera without a LocalPlayerUI uses an out-of-range index. That yields -1 unless there
		// are no local players.
		int playerIndex = (((bool)(Object)m_cachedLocalPlayerUI) ? m_cachedLocalPlayerUI.playerIndex : LocalPlayerManager.MAX_LOCAL_PLAYER_COUNT);
		int cameraPresetIndex = GetCameraPresetIndex((int)LocalPlayerManager.splitScreenMode, LocalPlayerManager.localPlayerCount, playerIndex);
		// An index of -1 with a valid player index, such as an unknown mode, leaves the camera
		// unchanged. Only an out-of-range player index disables it.
		if (cameraPresetIndex >= 0)
		{
			_camera.enabled = true;
			_camera.rect = cameraPresets[cameraPresetIndex];
			if (isPlayerCamera())
			{
				// The field of view is recomputed from the constant, not from its current value,
				// so repeated changes do not compound.
				_camera.fieldOfView = Constants.cDefaultCameraFieldOfView * fieldOfViewModifier[cameraPresetIndex];
				defaultCameraFieldOfView = _camera.fieldOfView;
				return;
			}
			// The viewport rect has just changed, so UI anchors are recomputed before depth is
			// set.
			UIRect[] componentsInChildren = GetComponentsInChildren<UIRect>();
			foreach (UIRect uIRect in componentsInChildren)
			{
				uIRect.UpdateAnchors();
			}
			SetCameraDepth();
		}
		else if (playerIndex >= LocalPlayerManager.MAX_LOCAL_PLAYER_COUNT)
		{
			Log.Error("Tried to update camera view rect on a LocalPlayerCamera with a playerIndex of " + base.name + ". Disabling camera.");
			_camera.enabled = false;
		}
	}

	public void SetCameraDepth()
	{
		// For example, player 1 with child index 2 gives 0.99 - 0.01 + 0.002 = 0.982. Each
		// player's UI cameras keep a 0.01 band, which holds while uiChildIndex stays below 10.
		_camera.depth = 0.99f - (float)playerUI.playerIndex * 0.01f + (float)uiChildIndex * 0.001f;
	}

	private void OnPreCull()
	{
		// LocalPlayer marks only its first camera as primary, so the manager is notified once per
		// player for each culling pass of that camera.
		if (primaryPlayerCamera)
		{
			LocalPlayerManager.LocalPlayerCameraPreCull(m_cachedLocalPlayer);
		}
		if (this.PreCull != null)
		{
			this.PreCull(this);
		}
	}

	private void OnPreRender()
	{
		if (this.PreRender != null)
		{
			this.PreRender(this);
		}
	}
}
