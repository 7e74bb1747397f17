// Stand-in for NGUI's UILabel (UI library): a text widget; it keeps the text set on it.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text { get; set; } = string.Empty;
}
