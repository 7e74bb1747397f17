/*
 * Sets the attached UITexture's alpha from a percentage: fully opaque below 0.25, otherwise 1
 * minus the value, so 0.6 gives 0.4.
 */
using UnityEngine;

public class NGuiBatteryGauge : MonoBehaviour
{
    protected UITexture texture;

    public float CurrentPercentage
    {
        set
        {
            if (texture != null)
            {
                if (value < 0.25f)
                {
                    this.texture.alpha = 1f;
                }
                else
                {
                    this.texture.alpha = 1f - value;
                }
            }
        }
    }

    public void Awake()
    {
        this.texture = GetComponent<UITexture>();
    }
}
