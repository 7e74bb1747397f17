// Stand-in for NGUI's UIToggle (UI library): a checkbox that keeps its state and shows its active
// sprite while checked.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public UIWidget activeSprite;

    private bool m_value;

    public bool value
    {
        get { return this.m_value; }
        set
        {
            this.m_value = value;
            if (this.activeSprite != null)
            {
                this.activeSprite.alpha = value ? 1f : 0f;
            }
        }
    }
}
