/*
 * Gives a crawling zombie a smaller collider and hides its belt. Awake resizes any BoxCollider to
 * a 0.8 cube centred 0.35 up before the base Awake, then deactivates a child named Belt if there
 * is one.
 */
using UnityEngine;

public class EntityZombieCrawl : EntityZombie
{

    public EntityZombieCrawl()
    {
    }

    protected override void Awake()
    {
        var boxCollider = gameObject.GetComponent<BoxCollider>();
        if (boxCollider)
        {
            boxCollider.center = new Vector3(0f, 0.35f, 0f);
            boxCollider.size = new Vector3(0.8f, 0.8f, 0.8f);
        }

        base.Awake();

        var t = transform.Find("Belt");
        if ((bool)t)
            t.gameObject.SetActive(false);
    }
}
