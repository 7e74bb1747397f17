using UnityEngine;

/// <summary>
/// A component of which one instance lives. Instance creates its object on first use (unless the
/// type is abstract); a second instance destroys itself when it wakes.
/// </summary>
public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
    private static T instance;

    /// <summary>A persistant singleton is kept when scenes change.</summary>
    public bool IsPersistant;

    public static T Instance
    {
        get
        {
            // An abstract singleton's concrete component registers itself when it wakes.
            if (instance == null && !typeof(T).IsAbstract)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
            return;
        }
        instance = (T)this;
        this.singletonAwake();
        if (this.IsPersistant)
        {
            DontDestroyOnLoad(this.gameObject);
        }
        this.singletonCreated();
    }

    protected virtual void OnDestroy()
    {
        this.singletonDestroy();
        if (instance == this)
        {
            instance = null;
        }
    }

    protected virtual void singletonAwake()
    {
    }

    protected virtual void singletonCreated()
    {
    }

    protected virtual void singletonDestroy()
    {
    }
}
