/*
 * Ties a forge tile entity to the forge NGUI window while the window is open. SetTileEntityForge
 * must run before the window opens, because OnOpen and OnClose both read the stored entity.
 * Opening marks the entity as in use, plays a sound at the block, passes the entity to the
 * window's grid children and opens the bag. Closing undoes each of those steps and also asks the
 * game manager to unlock the entity on the server.
 */
using UnityEngine;

public class GUIWindowForge : GUIWindow
{
	public GUIWindowForge(GameManager _gm) : base(ID, 0, 0, false)
	{
		this.m_gameManager = _gm;
	}

	public static string ID = typeof(GUIWindowForge).Name;

	public void SetTileEntityForge(TileEntityForge _te)
	{
		this.m_TEForge = _te;
	}

	public override void OnOpen()
	{
		this.m_TEForge.SetUserAccessing(true);
		// Adding half a unit on each axis moves the sound from the block's integer position to the
		// centre of the block.
		Audio.Manager.BroadcastPlayByLocalPlayer(this.m_TEForge.ToWorldPos().ToVector3() + Vector3.one * 0.5f, "furnaceOpen");
		this.SetTileEntityForgeToGrids(this.m_TEForge);
		this.nguiWindowManager.Open(EnumNGUIWindow.Forge);
		this.windowManager.OpenBag(false);
	}

	private void SetTileEntityForgeToGrids(TileEntityForge _te)
	{
		// Each child is found by name and gets the entity only when it exists and carries an
		// NGuiInvGridForge component; a missing child is skipped without notice.
		Transform window = this.nguiWindowManager.GetWindow(EnumNGUIWindow.Forge);
		if (window == null)
		{
			return;
		}
		Transform transform = window.Find("OutputGrid");
		if (transform != null && transform.GetComponent<NGuiInvGridForge>() != null)
		{
			transform.GetComponent<NGuiInvGridForge>().SetTileEntityForge(_te);
		}
		Transform transform2 = window.Find("InputGrid");
		if (transform2 != null && transform2.GetComponent<NGuiInvGridForge>() != null)
		{
			transform2.GetComponent<NGuiInvGridForge>().SetTileEntityForge(_te);
		}
		Transform transform3 = window.Find("fuelGrid");
		if (transform3 != null && transform3.GetComponent<NGuiInvGridForge>() != null)
		{
			transform3.GetComponent<NGuiInvGridForge>().SetTileEntityForge(_te);
		}
		Transform transform4 = window.Find("BurnTimeBar");
		if (transform4 != null && transform4.GetComponent<NGuiInvGridForge>() != null)
		{
			transform4.GetComponent<NGuiInvGridForge>().SetTileEntityForge(_te);
		}
	}

	public override void OnClose()
	{
		base.OnClose();
		this.m_TEForge.SetUserAccessing(false);
		Audio.Manager.BroadcastPlayByLocalPlayer(this.m_TEForge.ToWorldPos().ToVector3() + Vector3.one * 0.5f, "furnaceClose");
		// Passing null detaches every grid from the entity before the window closes and the server
		// lock is released.
		this.SetTileEntityForgeToGrids(null);
		this.nguiWindowManager.Close(EnumNGUIWindow.Forge);
		this.m_gameManager.TEUnlockServer(this.m_TEForge.GetClrIdx(), this.m_TEForge.ToWorldPos(), this.m_TEForge.entityId);
		this.windowManager.CloseBag();
	}

	private TileEntityForge m_TEForge;

	private string m_sMsg;

	private GameManager m_gameManager;
}
