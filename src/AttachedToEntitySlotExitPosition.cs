/*
 * Holds one exit position and rotation pair as public Vector3 fields.
 */
using UnityEngine;

public class AttachedToEntitySlotExitPosition {
    public Vector3 exitPosition;

    public Vector3 exitRotation;
}
