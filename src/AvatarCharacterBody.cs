using UnityEngine;

/// <summary>A body mesh of an avatar and the bones held things hang from.</summary>
public class AvatarCharacterBody
{
    public AvatarCharacterBody.BodyParts Parts = new AvatarCharacterBody.BodyParts();

    public class BodyParts
    {
        public Transform RightHand;
    }
}
