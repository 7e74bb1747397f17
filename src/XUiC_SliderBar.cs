/*
 * Turns clicks and scrolling on a slider's bar into new values for the parent XUiC_Slider. A
 * click's horizontal position becomes a fraction of the bar's width, while a scroll adds its delta
 * clamped to the slider's Step. Both paths call ValueChanged, then RefreshBarPosition, then mark
 * the slider dirty.
 */
using UnityEngine;

public class XUiC_SliderBar : XUiController
{
	public override void Init()
	{
		base.Init();
		this.slideController = this.GetParentByType<XUiC_Slider>();
	}

	protected override void OnPressed(OnPressEventArgs _e)
	{
		Vector2i mouseXUIPosition = this.xui.GetMouseXUIPosition();
		XUiController xuiController = this;
		Vector2i position = xuiController.ViewComponent.Position;
		// View positions are relative to the parent, so they are summed up the controller chain.
		// Adding the local position of the topmost view's Unity parent transform completes the
		// offset that is compared with the XUI mouse position.
		while (xuiController.Parent != null && xuiController.Parent.ViewComponent != null)
		{
			xuiController = xuiController.Parent;
			position += xuiController.ViewComponent.Position;
		}
		position += new Vector2i((int)xuiController.ViewComponent.UiTransform.parent.localPosition.x, (int)xuiController.ViewComponent.UiTransform.parent.localPosition.y);
		float f = (float)this.ViewComponent.Size.x;
		// The fraction across the bar: a bar starting at x 100 with width 200, clicked at x 150,
		// gives 50 / 200 = 0.25. Clicks are not clamped here.
		float newVal = (float)(mouseXUIPosition.x - position.x) / f;
		this.slideController.ValueChanged(newVal);
		this.slideController.RefreshBarPosition();
		this.slideController.IsDirty = true;
	}

	protected override void OnScrolled(OnScrollEventArgs _e)
	{
		base.OnScrolled(_e);
		float num = this.slideController.Value;
		// Step limits each scroll event: with Step 0.1, a delta of 0.5 adds only 0.1, while a
		// delta of -0.05 subtracts 0.05.
		num += Mathf.Clamp(_e.Delta, -this.slideController.Step, this.slideController.Step);
		this.slideController.ValueChanged(num);
		this.slideController.RefreshBarPosition();
		this.slideController.IsDirty = true;
	}

	private XUiC_Slider slideController;
}
