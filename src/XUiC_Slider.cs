using UnityEngine;

/// <summary>
/// A slider: a value from 0 to 1 that a click on its bar (XUiC_SliderBar) or the wheel sets; its thumb
/// sits at the value's place along the bar.
/// </summary>
public class XUiC_Slider : XUiController
{
	/// <summary>The most one turn of the wheel moves the value.</summary>
	public float Step = 0.1f;

	private float value;

	private XUiController bar;

	private XUiController thumb;

	public float Value
	{
		get
		{
			return this.value;
		}
	}

	public override void Init()
	{
		base.Init();
		this.bar = this.GetChildByType<XUiC_SliderBar>();
		this.thumb = this.GetChildById("thumb");
	}

	public void ValueChanged(float _value)
	{
		this.value = Mathf.Clamp01(_value);
	}

	/// <summary>Moves the thumb to the value's place along the bar.</summary>
	public void RefreshBarPosition()
	{
		XUiView barView = this.bar.ViewComponent;
		this.thumb.ViewComponent.Position = new Vector2i(barView.Position.x + Mathf.RoundToInt(barView.Size.x * this.value), this.thumb.ViewComponent.Position.y);
	}
}
