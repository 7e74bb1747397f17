using System;
using UnityEngine;

public class GUIWindowMessageView
{
	public GUIWindowMessageView(GameManager _gm)
	{
		// Looked up here, and again by AddMessage while none was found; without one it only logs.
		this.m_nguiWindow = (UnityEngine.Object.FindObjectOfType(typeof(NGuiWindowChat)) as NGuiWindowChat);
	}

	public static string ID = typeof(GUIWindowMessageView).Name;

	public void AddMessage(string _msg, int _teamNo, string _playerName)
	{
		if (this.m_nguiWindow == null)
		{
			this.m_nguiWindow = (UnityEngine.Object.FindObjectOfType(typeof(NGuiWindowChat)) as NGuiWindowChat);
		}
		if (this.m_nguiWindow == null)
		{
			Log.Out("There is no NGUI Window Chat");
			return;
		}
		this.m_nguiWindow.AddLine(_playerName, _msg);
	}

	private NGuiWindowChat m_nguiWindow;
}
