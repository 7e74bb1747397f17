using UnityEngine;

/// <summary>The menu window that tells the player why the platform login failed.</summary>
public class NGuiWdwAccountSteam : MonoBehaviour
{
    /// <summary>The last login's message, which the window shows.</summary>
    public static string sLoginResult;

    /// <summary>Opening shows the login's message in the window's label.</summary>
    protected void OnEnable()
    {
        this.GetComponent<UILabel>().text = sLoginResult;
        Log.Out("Account window: " + sLoginResult);
    }
}
