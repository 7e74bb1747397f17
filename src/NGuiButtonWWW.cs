/*
 * Hands the configured url to Steam.User.OpenBrowser when clicked.
 */
using UnityEngine;

public class NGuiButtonWWW : MonoBehaviour
{
    public string url;
    // On Click Function
    protected void OnClick()
    {
        Steam.User.OpenBrowser(url);
    }
}
