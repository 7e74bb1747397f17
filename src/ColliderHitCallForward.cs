/*
 * Forwards character controller collision hits on this object to the assigned Entity, and does
 * nothing while none is set.
 */
using UnityEngine;

public class ColliderHitCallForward : MonoBehaviour
{
    public Entity Entity;

    public void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (Entity != null)
        {
            Entity.OnControllerColliderHit(hit);
        }
    }
}
