using UnityEngine;

/// <summary>An NGUI button that tells its listener of a click.</summary>
public class NGuiButtonOnClickHandler : MonoBehaviour
{
    public INGuiButtonOnClick OnClickDelegate;

    public virtual void OnClick()
    {
        if (this.OnClickDelegate != null)
        {
            this.OnClickDelegate.NGuiButtonOnClick(this.transform);
        }
    }
}
