/*
 * Describes one numbered slot with its list of exit positions, the entry parent transform, the
 * entry position and rotation, pitch and yaw limits, and flags for third-person view and inventory
 * replacement.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttachedToEntitySlotInfo
{
	public int slotIdx;

	public List<AttachedToEntitySlotExitPosition> exitPositions = new List<AttachedToEntitySlotExitPosition>();

	public Transform enterParentTransform;

	public Vector3 enterPosition;

	public Vector3 enterRotation;

	public Vector2 pitchRestriction;

	public Vector2 yawRestriction;

	public bool bKeep3rdPersonModelVisible;

	public bool bAllow3rdPerson;

	public bool bReplaceLocalInventory;
}
