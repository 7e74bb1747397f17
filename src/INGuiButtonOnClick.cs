using UnityEngine;

/// <summary>Told when an NGUI button it listens to is clicked, with the button.</summary>
public interface INGuiButtonOnClick
{
    void NGuiButtonOnClick(Transform _t);
}
