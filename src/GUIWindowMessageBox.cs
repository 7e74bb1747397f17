/*
 * Draws a header, a message and an OK button with immediate-mode GUI. While the box is open, the
 * global message stat holds a popup marker. Pressing OK closes the window, clears that stat and
 * then notifies the optional callback.
 */
using UnityEngine;

public class GUIWindowMessageBox : GUIWindow
{
	/// <summary>
	/// The window is 480 by 120, and every row is inset 20 on the left and given width minus 40,
	/// which is 440.
	/// </summary>
	public GUIWindowMessageBox(IGUIWindowMessageBoxCallback _callback) : base(ID, 480, 120, true)
	{
		this.m_callback = _callback;
	}

	public static string ID = typeof(GUIWindowMessageBox).Name;

	public override void OnOpen()
	{
		// Marks a popup as showing until OK is pressed.
		GameStats.Set(EnumGameStats.GlobalMessageToShow, "nonepopup");
	}

	public override void OnGUI(bool _inputActive)
	{
		base.OnGUI(_inputActive);
		GUILayout.BeginVertical(new GUILayoutOption[0]);
		GUILayout.Space(10f);
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.Space(20f);
		GUILayout.Label(this.header, new GUILayoutOption[]
		{
			GUILayout.Width(this.windowRect.width - 40f)
		});
		GUILayout.EndHorizontal();
		GUILayout.Space(10f);
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.Space(20f);
		GUILayout.Label(this.message, new GUILayoutOption[]
		{
			GUILayout.Width(this.windowRect.width - 40f)
		});
		GUILayout.EndHorizontal();
		GUILayout.Space(10f);
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.Space(20f);
		if (base.GUILayoutButton("okString", new GUILayoutOption[]
		{
			GUILayout.Width(this.windowRect.width - 40f)
		}))
		{
			// Closing the window and clearing the stat happen first, so the callback already sees
			// an empty stat.
			this.windowManager.Close(this);
			GameStats.Set(EnumGameStats.GlobalMessageToShow, string.Empty);
			if (this.m_callback != null)
			{
				this.m_callback.GUIWindowMessageBox_OnOkPressed();
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}

	public string header = string.Empty;

	public string message;

	private string m_sMsg;

	private IGUIWindowMessageBoxCallback m_callback;
}
