/*
 * Sprite view that shows a button icon and, in Update, switches its atlas to match the player's
 * current input style. UpdateData also snaps the sprite to its pixel-perfect size.
 */
using GUI_2;
using UnityEngine;

public class XUiV_GamepadIcon : XUiV_Sprite
{
    public XUiV_GamepadIcon(string _id) : base(_id)
    {
    }

    public override void InitView()
    {
        base.InitView();
        this.UIAtlas = UIUtils.buttonIconAtlasName;
    }

    public override void UpdateData()
    {
        base.UpdateData();
        this.sprite.MakePixelPerfect();
    }

    public override void Update(float _dt)
    {
        base.Update(_dt);
        if (UIUtils.GetInputStyle(this.Controller.xui.playerUI.playerInput) != this.m_GamepadStyle)
        {
            this.m_GamepadStyle = UIUtils.GetInputStyle(this.Controller.xui.playerUI.playerInput);
            this.UIAtlas = UIUtils.GetButtonIconAtlasName(this.m_GamepadStyle);
        }
    }

    /// <summary>
    /// Starts at InputStyle.Count, so the first Update picks an atlas unless GetInputStyle itself
    /// returns Count.
    /// </summary>
    private UIUtils.InputStyle m_GamepadStyle = UIUtils.InputStyle.Count;
}
