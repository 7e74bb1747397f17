using UnityEngine;

/// <summary>An NGUI list of entries the player selects (the creative menu's groups).</summary>
public class NGuiList : MonoBehaviour
{
    public int SelectedIndex = -1;

    public void UnSelectAll()
    {
        this.SelectedIndex = -1;
    }
}
