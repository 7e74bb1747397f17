using UnityEngine;

public class EntityZombieCrawl : EntityZombie
{

    public EntityZombieCrawl()
    {
    }

    /// <summary>
    /// The box is set to a 0.8 cube centred 0.35 up before base.Awake runs. Keep that order if base
    /// setup reads the collider.
    /// </summary>
    protected override void Awake()
    {
        var components = gameObject.GetComponent<BoxCollider>();
        if (components)
        {
            components.center = new Vector3(0f, 0.35f, 0f);
            components.size = new Vector3(0.8f, 0.8f, 0.8f);
        }

        base.Awake();

        // The Belt child is hidden only if it exists.
        var t = transform.Find("Belt");
        if ((bool)t)
            t.gameObject.SetActive(false);
    }
}
