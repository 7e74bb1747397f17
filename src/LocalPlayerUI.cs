using UnityEngine;

/// <summary>
/// The UI root of a player that plays on this machine (a dedicated server has none): its XUi, its
/// UI camera, and the window managers of the main-menu object. The first one made is the primary UI.
/// </summary>
public class LocalPlayerUI : MonoBehaviour
{
	public static LocalPlayerUI primaryUI;

	public XUi xui;

	public GUIWindowManager windowManager;

	public NGUIWindowManager nguiWindowManager;

	public UICamera uiCamera;

	public Camera camera;

	/// <summary>The input of the profile that plays through this UI.</summary>
	public PlayerActionsLocal playerInput;

	private EntityPlayerLocal m_entityPlayer;

	/// <summary>Raised when the UI goes away, for its controllers to let go of what they listen to.</summary>
	public event System.Action OnUIShutdown;

	protected void Awake()
	{
		if (primaryUI == null)
		{
			primaryUI = this;
		}
		this.xui = this.GetComponentInChildren<XUi>();
		this.xui.playerUI = this;
		this.uiCamera = this.GetComponent<UICamera>();
		this.camera = this.GetComponent<Camera>();
		this.windowManager = (GUIWindowManager)Object.FindObjectOfType(typeof(GUIWindowManager));
		this.nguiWindowManager = (NGUIWindowManager)Object.FindObjectOfType(typeof(NGUIWindowManager));
		UserProfileManager profiles = SingletonMonoBehaviour<UserProfileManager>.Instance;
		if (profiles != null && profiles.PrimaryUser != null)
		{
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
			this.m_entityPlayer = value;
			this.xui.PlayerInventory = new XUiM_PlayerInventory(this.xui, value);
			this.xui.PlayerEquipment = new XUiM_PlayerEquipment(this.xui, value);
		}
	}

	/// <summary>The UI of the local player, or null when the player has none.</summary>
	public static LocalPlayerUI GetUIForPlayer(EntityPlayerLocal _player)
	{
		return primaryUI != null && _player != null && primaryUI.entityPlayer == _player ? primaryUI : null;
	}

	/// <summary>The UI of the first local player, or null when nobody plays on this machine.</summary>
	public static LocalPlayerUI GetUIForPrimaryPlayer()
	{
		return primaryUI;
	}

	/// <summary>The UI of the profile's player: the one local player's UI.</summary>
	public static LocalPlayerUI GetUIForUser(UserProfile _user)
	{
		return primaryUI;
	}

	public static Rect GetScreenSpaceCameraRect(Camera _camera)
	{
		return _camera.pixelRect;
	}
}
