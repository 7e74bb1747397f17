/*
 * Sweeps a Rigidbody's colliders along a direction and filters the hits by layer mask, either
 * keeping the nearest matching hit or copying all matching hits into an exact-size array.
 */
using UnityEngine;

public class Colliders {
  public static bool Trace(Rigidbody body, Vector3 dir, float distance, int layerMask, out RaycastHit hitInfo) {
    hitInfo = default(RaycastHit);
    if (layerMask == 0)
      return false;
    RaycastHit[] hitAll = body.SweepTestAll(dir, distance);
    if (hitAll.Length < 1)
      return false;
    float minDist = float.MaxValue;
    for (int i = 0; i < hitAll.Length; ++i) {
      RaycastHit hit = hitAll[i];
      int layer = hit.collider.gameObject.layer;
      // Layer 3 gives 1<<3 = 8, so any mask with bit 3 set keeps this hit.
      bool inLayerMask = ((1 << layer) & layerMask) != 0;
      if (inLayerMask) {
        if (hit.distance < minDist) {
          hitInfo = hit;
          minDist = hitInfo.distance;
        }
      }
    }
    // hitInfo keeps its default, with a null collider, when no hit matched the mask.
    return hitInfo.collider != null;
  }

  public static RaycastHit[] TraceAll(Rigidbody body, Vector3 dir, float distance, int layerMask ) {
    if (layerMask == 0)
      return null;
    RaycastHit[] hitAll = body.SweepTestAll(dir, distance);
    if (hitAll.Length < 1)
      return null;
    // Counting first sizes the result array exactly; with no match, null is returned instead of an
    // empty array.
    int count = 0;
    for (int i = 0; i < hitAll.Length; ++i)
    {
      int layer = hitAll[i].collider.gameObject.layer;
      bool inLayerMask = ((1 << layer) & layerMask) != 0;
      if (inLayerMask) {
        count++;
      }
    }
    if (count < 1) 
    {
      return null;
    }

    RaycastHit[] hitResults = new RaycastHit[count];
    count = 0;
    for (int i = 0; i < hitAll.Length; ++i)
    {
      RaycastHit hit = hitAll[i];
      int layer = hit.collider.gameObject.layer;
      bool inLayerMask = ((1 << layer) & layerMask) != 0;
      if (inLayerMask) {
        hitResults[count++] = hit;
      }
    }
    return hitResults;
  }
}
