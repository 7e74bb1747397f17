/*
 * Turns off the AudioSource on this object a set delay after the entity found above it in the
 * transform hierarchy dies. Start caches the entity root and the source. The first Update resolves
 * the Entity and, if it is already dead, disables the source at once. After that, a death noticed
 * in Update starts the countdown, and when it runs out the source is disabled and dropped.
 */
using UnityEngine;

public class AudioSourceLifetimeSwitch : MonoBehaviour
{
    public float TurnOffDelayAfterEntityDies = 5;

    private bool firstUpdate = true;
    private Transform rootEntity;
    private Entity attachedEntity;
    private AudioSource source;
    private float timer;

    protected void Start()
    {
        rootEntity = RootTransformRefEntity.FindEntityUpwards(transform);
        source = transform.GetComponent<AudioSource>();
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
                    if (source)
                    {
                        source.enabled = false;
                        source = null;
                    }
                    attachedEntity = null;
                }
            }            
        }

        if (source)   //keeps object alive only for the delayed time
        {
            // With no entity found, timer is still zero, so the source is disabled on the first
            // Update.
            if (!attachedEntity)
            {
                timer -= Time.deltaTime;
                if (timer <= 0)
                {
                    source.enabled = false;
                    source = null;
                }
            }
        }
        if (attachedEntity && attachedEntity.IsDead())   //keeps object alive only for the delayed time
        {
            timer = TurnOffDelayAfterEntityDies;
            attachedEntity = null;
        }
    }
    
}
