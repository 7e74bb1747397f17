using UnityEngine;

/// <summary>The input library's component on the input manager's object; the devices reach the game through it.</summary>
public class CustomInControlManager : MonoBehaviour
{
}
