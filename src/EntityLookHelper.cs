/*
 * Each onUpdateLook call moves the entity's rotation.x one unit toward zero, leaving values within
 * ±1 unchanged.
 */
using UnityEngine;

public class EntityLookHelper
{
    private EntityAlive entity;

    public EntityLookHelper(EntityAlive _e)
    {
        entity=_e;
    }

    public void onUpdateLook()
    {
        if (entity.rotation.x > 1f)
            entity.rotation.x--;
        else if (entity.rotation.x < -1f)
            entity.rotation.x++;
    }
}
