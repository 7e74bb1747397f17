/*
 * Runs the prompt for naming a new waypoint. Show places the enterWaypointName window at a given
 * position, clears the searchText input and focuses it. Submitting passes the typed text to the
 * map area's OnWaypointCreated, and aborting closes all map popups instead. Show expects Init to
 * have already found the searchText child.
 */
using UnityEngine;

public class XUiC_MapEnterWaypoint : XUiController
{
	public override void Init()
	{
		base.Init();
		this.textInput = (XUiC_TextInput)base.windowGroup.Controller.GetChildById("searchText");
		if (this.textInput != null)
		{
			this.textInput.Text = string.Empty;
		}
		if (this.textInput != null)
		{
			this.textInput.OnSubmitHandler += new XUiEvent_InputOnSubmitEventHandler(this.OnInputSubmitted);
			this.textInput.OnInputAbortedHandler += new XUiEvent_InputOnAbortedEventHandler(this.OnInputAborted);
		}
	}

	private void OnInputAborted(XUiController _sender)
	{
		((XUiC_MapArea)this.xui.GetWindow("mapArea").Controller).closeAllPopups();
	}

	private void OnInputSubmitted(XUiController _sender, string _text)
	{
		((XUiC_MapArea)this.xui.GetWindow("mapArea").Controller).OnWaypointCreated(_text);
	}

	public void Show(Vector2i _position)
	{
		XUiV_Window window = this.xui.GetWindow("enterWaypointName");
		window.Position = _position;
		window.IsVisible = true;
		this.textInput.Text = string.Empty;
		// Keyboard players get focus in the text field directly; every other input style gets the
		// virtual keyboard instead, and the early return keeps both from happening.
		if (GUI_2.UIUtils.GetInputStyle(this.xui.playerUI.playerInput) == GUI_2.UIUtils.InputStyle.Keyboard)
		{
			this.textInput.SetSelected(true);
			return;
		}
		this.textInput.ShowVirtualKeyboard();
	}

	private XUiC_TextInput textInput;
}
