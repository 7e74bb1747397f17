using UnityEngine;

/// <summary>The tooltip the NGUI windows share: the text it shows, none when hidden.</summary>
public class NGuiToolTip : MonoBehaviour
{
    public string text;

    public void ShowText(string _text)
    {
        this.text = _text;
    }
}
