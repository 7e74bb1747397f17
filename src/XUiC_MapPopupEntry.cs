/*
 * Gives a map popup entry its hover feedback. On enter it plays the roll-over sound and turns the
 * background child bright with the bordered sprite. On leave it restores the dark plain sprite,
 * then passes the event to the base class.
 */
using UnityEngine;

public class XUiC_MapPopupEntry : XUiController
{
	public override void Init()
	{
		base.Init();
	}

	protected override void OnHovered(OnHoverEventArgs _e)
	{
		XUiV_Sprite xuiV_Sprite = (XUiV_Sprite)base.GetChildById("background").ViewComponent;
		if (xuiV_Sprite != null)
		{
			if (_e.IsOver)
			{
				Audio.Manager.PlayInsidePlayerHead("ui_roll_over", 0UL);
			}
			xuiV_Sprite.Color = (_e.IsOver ? new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue) : new Color32(64, 64, 64, byte.MaxValue));
			xuiV_Sprite.SpriteName = (_e.IsOver ? "menu_empty3px" : "menu_empty");
		}
		base.OnHovered(_e);
	}
}
