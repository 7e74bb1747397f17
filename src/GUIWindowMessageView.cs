using System;
using UnityEngine;

public class GUIWindowMessageView
{
	public GUIWindowMessageView(GameManager _gm)
	{
		// Looked up once here. If no chat window exists at that point, AddMessage only logs.
		this.m_nguiWindow = (UnityEngine.Object.FindObjectOfType(typeof(NGuiWindowChat)) as NGuiWindowChat);
	}

	public static string ID = typeof(GUIWindowMessageView).Name;

	public void AddMessage(string _msg, int _teamNo, string _playerName)
	{
		if (this.m_nguiWindow == null)
		{
			Log.Out("There is no NGUI Window Chat");
			return;
		}
		this.m_nguiWindow.AddLine(_playerName, _msg);
	}

	private NGuiWindowChat m_nguiWindow;
}
