using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A player's in-game UI: the window groups built from the UI's XML, with the anchors their windows
/// hang from, and the models the windows show (inventory, equipment, trader, tracked quest).
/// </summary>
public class XUi : MonoBehaviour
{
	/// <summary>Times the loading of the UI's XML.</summary>
	public static MicroStopwatch Stopwatch;

	/// <summary>How opaque the windows' backgrounds are, 0 to 1.</summary>
	public float BackgroundGlobalOpacity = 1f;

	/// <summary>The objects the windows hang from, named by the windows' anchor attribute.</summary>
	private static readonly string[] anchors = new string[]
	{
		"LeftTop", "CenterTop", "RightTop", "LeftCenter", "CenterCenter", "RightCenter", "LeftBottom", "CenterBottom", "RightBottom"
	};

	public LocalPlayerUI playerUI;

	public List<XUiWindowGroup> WindowGroups = new List<XUiWindowGroup>();

	public XUiC_CollectedItemList CollectedItemList = new XUiC_CollectedItemList();

	public XUiM_PlayerInventory PlayerInventory;

	public XUiM_PlayerEquipment PlayerEquipment;

	public XUiM_Trader Trader = new XUiM_Trader();

	public XUiM_AssembleItem AssembleItem = new XUiM_AssembleItem();

	public XUiM_Quest QuestTracker = new XUiM_Quest();

	/// <summary>The loot container the player has open, or null.</summary>
	public TileEntityLootContainer lootContainer;

	public XUiC_DragAndDropWindow dragAndDrop;

	public XUiC_PopupMenu currentPopupMenu;


	/// <summary>The ammo slots of the trap window that is open, or null.</summary>
	public XUiC_ItemStackGrid powerAmmoSlots;

	/// <summary>The vehicle whose window is open, or null.</summary>
	public EntityVehicle vehicle;

	/// <summary>The UI's scale beside the pixel ratio; the UI is laid out at scale 1.</summary>
	public static float SCALING_ADJUST = 1f;

	/// <summary>The list entry selected last in a window, which closing the window deselects.</summary>
	public XUiC_SelectableEntry currentSelectedEntry;

	/// <summary>The combine grid open now, or null.</summary>
	public XUiC_CombineGrid currentCombineGrid;

	/// <summary>The tooltip that follows the pointer.</summary>
	public XUiC_ToolTip currentToolTip;

	public XUiC_GamepadCalloutWindow calloutWindow;

	public Skill selectedSkill;

	/// <summary>Set while a consumable is in use (ItemActionEntryUse), which blocks another use.</summary>
	public bool isUsingItemActionEntryUse;

	/// <summary>Set for the frame in which the UI's overall opacity changed.</summary>
	public bool GlobalOpacityChanged;

	/// <summary>The windows the soft cursor may move over.</summary>
	public readonly HashSet<XUiV_Window> SoftCursorWindows = new HashSet<XUiV_Window>();

	private readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();

	private readonly Dictionary<string, UIAtlas> atlases = new Dictionary<string, UIAtlas>();

	protected void OnEnable()
	{
		XUiUpdateHandler.Add(this);
	}

	protected void OnDisable()
	{
		XUiUpdateHandler.Remove(this);
	}

	/// <summary>Raised when the XUi goes away, for its controllers to let go of what they listen to.</summary>
	public event Action OnShutdown;

	protected void OnDestroy()
	{
		if (this.OnShutdown != null)
		{
			this.OnShutdown();
		}
	}

	/// <summary>
	/// Lays out the anchors and the fall-through object, then builds the window groups of the loaded
	/// XML and adds them to the player's window manager, closed.
	/// </summary>
	public void Init()
	{
		foreach (string anchor in anchors)
		{
			new GameObject(anchor).transform.SetParent(this.transform, false);
		}
		GameObject fallThrough = new GameObject("xui_fallthrough");
		fallThrough.transform.SetParent(this.transform, false);
		fallThrough.AddComponent<XUi_FallThrough>().SetXUi(this);
		this.calloutWindow = new XUiC_GamepadCalloutWindow();
		this.calloutWindow.xui = this;
		this.currentToolTip = new XUiC_ToolTip();
		this.currentToolTip.xui = this;
		foreach (XUiWindowGroup group in XUiFromXml.LoadWindowGroups(this))
		{
			this.AddWindowGroup(group);
		}
	}

	/// <summary>Initialises the group's controllers, hides its windows and lets the window manager open it.</summary>
	public void AddWindowGroup(XUiWindowGroup _group)
	{
		this.WindowGroups.Add(_group);
		_group.Controller.Init();
		foreach (XUiController window in _group.Controller.Children)
		{
			window.ViewComponent.IsVisible = false;
		}
		this.playerUI.windowManager.Add(_group);
	}

	/// <summary>Updates the controllers and views of the open window groups.</summary>
	public void OnUpdateDeltaTime(float _dt)
	{
		for (int i = 0; i < this.WindowGroups.Count; i++)
		{
			if (this.WindowGroups[i].isShowing)
			{
				this.WindowGroups[i].Controller.Update(_dt);
			}
		}
		this.GlobalOpacityChanged = false;
	}

	/// <summary>The controller of the named window group, or null.</summary>
	public XUiController FindWindowGroupByName(string _name)
	{
		XUiWindowGroup group = this.WindowGroups.Find((XUiWindowGroup _g) => _g.Id == _name);
		return group == null ? null : group.Controller;
	}

	/// <summary>The window of that name in any window group, or null.</summary>
	public XUiV_Window GetWindow(string _name)
	{
		foreach (XUiWindowGroup group in this.WindowGroups)
		{
			foreach (XUiController window in group.Controller.Children)
			{
				if (window.ViewComponent is XUiV_Window && window.ViewComponent.ID == _name)
				{
					return (XUiV_Window)window.ViewComponent;
				}
			}
		}
		return null;
	}

	/// <summary>The controllers of type T of every window group, the groups' own controllers with them.</summary>
	public XUiController[] GetChildrenByType<T>() where T : XUiController
	{
		List<XUiController> list = new List<XUiController>();
		foreach (XUiWindowGroup group in this.WindowGroups)
		{
			if (group.Controller is T)
			{
				list.Add(group.Controller);
			}
			group.Controller.GetChildrenByType<T>(list);
		}
		return list.ToArray();
	}

	public T GetChildByType<T>() where T : XUiController
	{
		XUiController[] found = this.GetChildrenByType<T>();
		return found.Length == 0 ? null : (T)found[0];
	}

	/// <summary>The font of that name. The fonts' art is not here: each is a blank placeholder.</summary>
	public Font GetFontByName(string _name)
	{
		Font font;
		if (!this.fonts.TryGetValue(_name, out font))
		{
			font = new Font(_name);
			this.fonts[_name] = font;
		}
		return font;
	}

	/// <summary>The sprite atlas of that name. The atlases' art is not here: each is a blank placeholder.</summary>
	public UIAtlas GetAtlasByName(string _name)
	{
		UIAtlas atlas;
		if (!this.atlases.TryGetValue(_name, out atlas))
		{
			atlas = new GameObject(_name).AddComponent<UIAtlas>();
			atlas.transform.SetParent(this.transform, false);
			this.atlases[_name] = atlas;
		}
		return atlas;
	}

	/// <summary>Turns the page of a paged list when the player lets go of a paging button: forward with the right one, back with the left.</summary>
	public static void HandlePaging(XUi _xui, Action _forward, Action _back)
	{
		PlayerActionsLocal input = _xui.playerUI.playerInput;
		if (input == null)
		{
			return;
		}
		if (input.GUIActions.WindowPagingRight.WasReleased)
		{
			_forward();
		}
		else if (input.GUIActions.WindowPagingLeft.WasReleased)
		{
			_back();
		}
	}

	/// <summary>Lays the group's windows out side by side, centred on the screen's middle.</summary>
	public void RecenterWindowGroup(XUiWindowGroup _group)
	{
		int width = 0;
		foreach (XUiController window in _group.Controller.Children)
		{
			width += window.ViewComponent.Size.x;
		}
		int x = -width / 2;
		foreach (XUiController window in _group.Controller.Children)
		{
			window.ViewComponent.Position = new Vector2i(x, window.ViewComponent.Position.y);
			x += window.ViewComponent.Size.x;
		}
	}

	/// <summary>The UI's sprite atlases, the one sprites use when they name none first.</summary>
	public UIAtlas[] Atlases
	{
		get
		{
			List<UIAtlas> list = new List<UIAtlas> { this.GetAtlasByName(string.Empty) };
			foreach (KeyValuePair<string, UIAtlas> pair in this.atlases)
			{
				if (pair.Key != string.Empty)
				{
					list.Add(pair.Value);
				}
			}
			return list.ToArray();
		}
	}

	/// <summary>Bitmap fonts are not used: every font is a TrueType one.</summary>
	public UIFont GetUIFontByName(string _name)
	{
		return null;
	}

	/// <summary>Loads the named sound (a blank placeholder: the sounds' files are not here) and hands it on.</summary>
	public void LoadAudioClip(string _path, Action<AudioClip> _callback)
	{
		_callback(new AudioClip
		{
			name = _path
		});
	}

	public void UpdateWindowSoftCursorBounds(XUiV_Window _window)
	{
		this.SoftCursorWindows.Add(_window);
	}

	public void RemoveWindowFromSoftCursorBounds(XUiV_Window _window)
	{
		this.SoftCursorWindows.Remove(_window);
	}

	/// <summary>The pointer's position relative to the middle of the screen, in UI units.</summary>
	public Vector2i GetMouseXUIPosition()
	{
		Vector2 mouse = this.playerUI.uiCamera.GetMousePosition();
		float factor = XUi.GetPixelRatioFactor();
		return new Vector2i((int)((mouse.x - Screen.width * 0.5f) / factor), (int)((mouse.y - Screen.height * 0.5f) / factor));
	}

	/// <summary>Screen pixels per UI unit; the UI is laid out for a screen 1080 pixels high.</summary>
	public static float GetPixelRatioFactor()
	{
		return Screen.height / 1080f;
	}

	public static bool IsGameRunning()
	{
		return GameManager.Instance != null && GameManager.Instance.gameStateManager.IsGameStarted();
	}

	public static string UppercaseFirst(string _s)
	{
		return string.IsNullOrEmpty(_s) ? string.Empty : char.ToUpper(_s[0]) + _s.Substring(1);
	}
}
