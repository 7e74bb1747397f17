using UnityEngine;

/// <summary>The local player's avatar: its first-person arms and its body, each with its hand bones.</summary>
public class AvatarLocalPlayerController : AvatarController
{
    public AvatarCharacterBody FPSArms = new AvatarCharacterBody();

    public AvatarCharacterBody CharacterBody = new AvatarCharacterBody();
}
