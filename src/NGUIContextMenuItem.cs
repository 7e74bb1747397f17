using UnityEngine;

/// <summary>An entry of a context menu level, with the value it stands for.</summary>
public class NGUIContextMenuItem : MonoBehaviour
{
    public ContextMenuItemMetaData metaData;
}
