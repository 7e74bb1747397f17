/*
 * Component set as the UI camera's fall-through object. Each frame it checks whether a dragged
 * item stack is held while the hovered object is named xui_fallthrough. On a press it drops the
 * whole stack or one item, closes an open popup menu when the press lands outside it, and updates
 * the gamepad callouts for hovering in air. SetXUi must be called before Start, which reads the
 * xui field.
 */
using GUI_2;
using InControl;
using System;
using UnityEngine;

public class XUi_FallThrough : MonoBehaviour
{
	private XUi xui;

	private bool aircursor;

	public XUi_FallThrough()
	{
	}

	public void SetXUi(XUi _xui)
	{
		this.xui = _xui;
	}

	private void Start()
	{
		this.xui.playerUI.uiCamera.fallThrough = base.gameObject;
	}

	private void Update()
	{
		bool flag = (this.xui.dragAndDrop == null ? false : !this.xui.dragAndDrop.CurrentStack.IsEmpty());
		bool flag1 = (!flag ? false : this.xui.playerUI.uiCamera.hoveredObject.name.ToLower() == "xui_fallthrough");
		int num = (this.xui.dragAndDrop != null ? this.xui.dragAndDrop.CurrentStack.count : 0);
		bool flag2 = false;
		LocalPlayerUI localPlayerUI = this.xui.playerUI;
		if (null != localPlayerUI)
		{
			if (null != localPlayerUI.uiCamera)
			{
				if (localPlayerUI.playerInput != null)
				{
					if (localPlayerUI.playerInput.GUIActions != null)
					{
						PlayerActionsGUI gUIActions = localPlayerUI.playerInput.GUIActions;
						bool flag3 = false;
						bool flag4 = false;
						// Mouse buttons count when pressed down. With a device binding, Submit and
						// HalfStack count when released.
						if (gUIActions.LastInputType != BindingSourceType.DeviceBindingSource)
						{
							flag3 = flag3 | localPlayerUI.uiCamera.GetMouseButtonDown(UICamera.MouseButton.LeftButton);
							flag4 = (flag4 ? true : localPlayerUI.uiCamera.GetMouseButtonDown(UICamera.MouseButton.RightButton));
						}
						else
						{
							flag3 = flag3 | gUIActions.Submit.WasReleased;
							flag4 = (flag4 ? true : gUIActions.HalfStack.WasReleased);
						}
						if (flag1)
						{
							// Left click or Submit, or a right click or HalfStack on a single
							// item, drops the whole stack, and a right click on a larger stack
							// drops one item. Lowering num keeps the callouts below in step:
							// dropping one from 2 items leaves num at 1, which shows only the
							// single drop prompt.
							if (flag3 || num == 1 && flag4)
							{
								this.xui.dragAndDrop.DropWholeStack();
								flag2 = true;
							}
							else if (num > 1 && flag4)
							{
								this.xui.dragAndDrop.DropPartialStack(1);
								num--;
								flag2 = true;
							}
						}
						if ((flag3 || flag4) && this.xui.currentPopupMenu != null && !this.xui.currentPopupMenu.IsOver)
						{
							this.xui.currentPopupMenu.ClearItems();
						}
					}
				}
			}
		}
		// Callouts are rebuilt only when the air-hover state flips or something was dropped, not
		// on every frame.
		if ((flag1 != this.aircursor ? true : flag2))
		{
			this.aircursor = flag1;
			this.xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuHoverAir);
			if (!flag || !this.aircursor)
			{
				this.xui.calloutWindow.DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuHoverAir);
				this.xui.calloutWindow.EnableCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuHoverItem, 0f);
			}
			else
			{
				if (num <= 1)
				{
					this.xui.calloutWindow.AddCallout(UIUtils.ButtonIcon.FaceButtonSouth, "xuiDragDropDrop", XUiC_GamepadCalloutWindow.CalloutType.MenuHoverAir);
				}
				else
				{
					this.xui.calloutWindow.AddCallout(UIUtils.ButtonIcon.FaceButtonSouth, "xuiDragDropAllDrop", XUiC_GamepadCalloutWindow.CalloutType.MenuHoverAir);
					this.xui.calloutWindow.AddCallout(UIUtils.ButtonIcon.FaceButtonWest, "xuiDragDropPartialDrop", XUiC_GamepadCalloutWindow.CalloutType.MenuHoverAir);
				}
				this.xui.calloutWindow.DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuHoverItem);
				this.xui.calloutWindow.EnableCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuHoverAir, 0f);
			}
		}
	}
}
