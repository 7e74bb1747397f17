/*
 * Shows one inventory sub-screen inside the backpack menu. m_currentScreen is kept across closing
 * and reopening, so reopening returns to the last screen shown. The crafting window is picked only
 * when no screen has been set. SwitchInventoryScreen closes the old screen before it opens the new
 * one.
 */
using UnityEngine;

public class GUIWindowInventoryMenu : GUIWindow
{
	public GUIWindowInventoryMenu(GameManager _gameManager) : base(ID, 0, 0, false)
	{
		this.m_gameManager = _gameManager;
	}

	public static string ID = typeof(GUIWindowInventoryMenu).Name;

	public override void OnOpen()
	{
		Audio.Manager.BroadcastPlay("uiBackpackOpen");
		this.nguiWindowManager.Open(EnumNGUIWindow.InventoryMenu);
		if (this.m_currentScreen == null)
		{
			this.m_currentScreen = this.windowManager.GetWindow(GUIWindowCrafting.ID);
		}
		GameOptionsManager.SetHUDMenuSettings(this.nguiWindowManager);
		this.windowManager.Open(this.m_currentScreen, false, false, true);
	}

	public override void OnClose()
	{
		base.OnClose();
		Audio.Manager.BroadcastPlay("uiBackpackClose");
		this.windowManager.Close(this.m_currentScreen);
		this.nguiWindowManager.Close(EnumNGUIWindow.InventoryMenu);
	}

	public string GetCurrentInventoryScreen()
	{
		if (this.m_currentScreen != null)
		{
			// Returns the class name, which equals the window ID for windows whose ID is built
			// from typeof(...).Name, as the ones here are.
			return this.m_currentScreen.GetType().Name;
		}
		return string.Empty;
	}

	public void SwitchInventoryScreen(string windowID)
	{
		if (this.m_currentScreen != null)
		{
			this.windowManager.Close(this.m_currentScreen);
		}
		// If GetWindow returns null, nothing opens and the next OnOpen falls back to the crafting
		// window.
		this.m_currentScreen = this.windowManager.GetWindow(windowID);
		if (this.m_currentScreen != null)
		{
			this.windowManager.Open(this.m_currentScreen, false, false, true);
		}
	}

	private GUIWindow m_currentScreen;

	private GameManager m_gameManager;
}
