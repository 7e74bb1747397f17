/*
 * Stops particle emission on this object a set delay after the entity found above it in the
 * hierarchy dies, in the same way as AudioSourceLifetimeSwitch. The first Update stops emission at
 * once for an already dead entity. Later, death starts a countdown after which emission is turned
 * off and the system reference is dropped.
 */
using UnityEngine;

public class ParticleLifetimeSwitch : MonoBehaviour
{
    public float TurnOffDelayAfterEntityDies = 5;

    private bool firstUpdate = true;
    private Transform rootEntity;
    private Entity attachedEntity;
    private ParticleSystem system;
    private float timer;

    protected void Start()
    {
        rootEntity = RootTransformRefEntity.FindEntityUpwards(transform);
        system = transform.GetComponent<ParticleSystem>();
    }

    protected void Update()
    {
        if (firstUpdate)
        {
            firstUpdate = false;
            attachedEntity = rootEntity == null ? null : rootEntity.GetComponent<Entity>();
            if (attachedEntity)
            {
                if (attachedEntity.IsDead())
                {
                    if (system != null)
                    {
                        system.enableEmission = false;
                        system = null;
                    }
                    attachedEntity = null;
                }
            }
        }

        // Without any entity the timer starts at zero, so emission stops on the first Update.
        if (system && !attachedEntity)   //keeps object alive only for the delayed time
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                system.enableEmission = false;
                system = null;
            }
        }
        // The countdown block above has already run this frame, so the delay starts decreasing on
        // the next Update.
        if (attachedEntity && attachedEntity.IsDead())   //keeps object alive only for the delayed time
        {
            timer = TurnOffDelayAfterEntityDies;
            attachedEntity = null;
        }
    }

}
