// Stand-in for NGUI's UITable (UI library): a table that lays its children out again when asked.
using UnityEngine;

public class UITable : MonoBehaviour
{
    public bool repositionNow;
}
