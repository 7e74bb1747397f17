using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The UI root of a player that plays on this machine (a dedicated server has none): its XUi, its
/// UI camera, the drag-and-drop root and info popup of its NGUI windows, and the window managers of
/// the main-menu object. The first one made is the primary UI; each local user who joins gets one.
/// While more than one shows a player the screen is split between them.
/// </summary>
public class LocalPlayerUI : MonoBehaviour
{
	public static LocalPlayerUI primaryUI;

	private static readonly List<LocalPlayerUI> playerUIs = new List<LocalPlayerUI>();

	/// <summary>Told when the screen starts (true) or stops being split between local players.</summary>
	public static event System.Action<bool> OnSplitScreenUIChanged;

	public XUi xui;

	public GUIWindowManager windowManager;

	public NGUIWindowManager nguiWindowManager;

	public UICamera uiCamera;

	public Camera camera;

	/// <summary>The input of the profile that plays through this UI.</summary>
	public PlayerActionsLocal playerInput;

	/// <summary>The local user who plays through this UI.</summary>
	public UserProfile userProfile;

	public NGuiDragAndDropItemRoot nguiDragAndDropItemRoot;

	public NGuiWdwInfoPopup nguiWdwInfoPopup;

	private EntityPlayerLocal m_entityPlayer;

	/// <summary>Raised when the UI goes away, for its controllers to let go of what they listen to.</summary>
	public event System.Action OnUIShutdown;

	protected void Awake()
	{
		if (primaryUI == null)
		{
			primaryUI = this;
		}
		playerUIs.Add(this);
		this.xui = this.GetComponentInChildren<XUi>();
		this.xui.playerUI = this;
		this.uiCamera = this.GetComponent<UICamera>();
		this.camera = this.GetComponent<Camera>();
		this.nguiDragAndDropItemRoot = this.GetComponentInChildren<NGuiDragAndDropItemRoot>(true);
		this.nguiWdwInfoPopup = this.GetComponentInChildren<NGuiWdwInfoPopup>(true);
		this.windowManager = (GUIWindowManager)Object.FindObjectOfType(typeof(GUIWindowManager));
		this.nguiWindowManager = (NGUIWindowManager)Object.FindObjectOfType(typeof(NGUIWindowManager));
		UserProfileManager profiles = SingletonMonoBehaviour<UserProfileManager>.Instance;
		if (this == primaryUI && profiles != null && profiles.PrimaryUser != null)
		{
			this.userProfile = profiles.PrimaryUser;
			this.playerInput = profiles.PrimaryUser.PlayerInput;
		}
	}

	/// <summary>Builds the XUi's windows once the start has loaded the UI's XML.</summary>
	protected void Start()
	{
		this.xui.Init();
	}

	protected void OnDestroy()
	{
		if (this.OnUIShutdown != null)
		{
			this.OnUIShutdown();
		}
		if (this.m_entityPlayer != null)
		{
			this.entityPlayer = null;
		}
		playerUIs.Remove(this);
		if (primaryUI == this)
		{
			primaryUI = null;
		}
	}

	/// <summary>The player this UI shows; setting it connects the XUi's inventory and equipment models to the player.</summary>
	public EntityPlayerLocal entityPlayer
	{
		get
		{
			return this.m_entityPlayer;
		}
		set
		{
			bool wasSplit = isSplitScreenUI;
			this.m_entityPlayer = value;
			if (value != null)
			{
				this.xui.PlayerInventory = new XUiM_PlayerInventory(this.xui, value);
				this.xui.PlayerEquipment = new XUiM_PlayerEquipment(this.xui, value);
			}
			if (wasSplit != isSplitScreenUI && OnSplitScreenUIChanged != null)
			{
				OnSplitScreenUIChanged(isSplitScreenUI);
			}
		}
	}

	/// <summary>This UI's place among the local players' UIs, the primary's 0.</summary>
	public int playerIndex
	{
		get { return playerUIs.IndexOf(this); }
	}

	/// <summary>How many UIs show a player.</summary>
	public static int localPlayerCount
	{
		get { return playerUIs.FindAll(_ui => _ui.m_entityPlayer != null).Count; }
	}

	public static bool isSplitScreenUI
	{
		get { return localPlayerCount > 1; }
	}

	/// <summary>The UI's cameras draw in their order, within this player's band.</summary>
	public void UpdateChildCameraIndices()
	{
		LocalPlayerCamera[] cameras = this.GetComponentsInChildren<LocalPlayerCamera>();
		for (int i = 0; i < cameras.Length; i++)
		{
			cameras[i].uiChildIndex = i;
			cameras[i].SetCameraDepth();
		}
	}

	/// <summary>The UI of the first local player, or null when nobody plays on this machine.</summary>
	public static LocalPlayerUI GetUIForPrimaryPlayer()
	{
		return primaryUI;
	}

	/// <summary>The UI that shows the player, else the first UI that shows nobody yet (which will show it); null for no local player.</summary>
	public static LocalPlayerUI GetUIForPlayer(EntityPlayerLocal _player)
	{
		if (_player == null)
		{
			return null;
		}
		return playerUIs.Find(_ui => _ui.m_entityPlayer == _player) ?? playerUIs.Find(_ui => _ui.m_entityPlayer == null);
	}

	/// <summary>The UI of the user, else the primary UI.</summary>
	public static LocalPlayerUI GetUIForUser(UserProfile _user)
	{
		return playerUIs.Find(_ui => _ui.userProfile == _user) ?? primaryUI;
	}

	public static Rect GetScreenSpaceCameraRect(Camera _camera)
	{
		return _camera.pixelRect;
	}
}
