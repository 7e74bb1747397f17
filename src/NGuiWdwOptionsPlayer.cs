using System;
using UnityEngine;

/// <summary>The menu window where the player creates and picks a profile.</summary>
public class NGuiWdwOptionsPlayer : MonoBehaviour
{
    /// <summary>Run once a profile has been created, to resume what needed one.</summary>
    public static Action ProfileCreatedAction;
}
