// Stand-in for NGUI's UIButton (UI library): keeps its sprites per state and whether it is enabled.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public string normalSprite { get; set; }

    public string hoverSprite;

    public string pressedSprite;

    public string disabledSprite;

    public bool isEnabled { get; set; } = true;
}
