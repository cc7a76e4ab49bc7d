/*
 * Marks an object as pooled: disabling it hands it back to GameObjectFactory, and DontDestroy
 * subscribes it to the level-load-start message with one of two handlers. Both handlers detach the
 * object from its parent. The keep-alive handler also deactivates the object, which through
 * OnDisable returns it to the pool.
 */
using System;
using UnityEngine;

public class PoolableObject : MonoBehaviour
{
    public event Action<PoolableObject> ObjectDestroyed;

    private bool _disableOnStart;
    private int _id = -1;


    private void OnDestroy()
    {
        // Which handler is unsubscribed depends on whether ObjectDestroyed has subscribers. A new
        // delegate for the same method and instance compares equal to the one added, so Remove
        // finds it.
        if (this.ObjectDestroyed != null)
        {
            Messenger<Levels>.RemoveListener(Messages.LEVEL_LOAD_START, new Callback<Levels>(this.OnLvlLoadDestroy));
            this.ObjectDestroyed(this);
        }
        else
        {
            Messenger<Levels>.RemoveListener(Messages.LEVEL_LOAD_START, new Callback<Levels>(this.OnLvlLoadDontDestroy));
        }
    }

    public void DontDestroy(bool dontDestroy)
    {
        if (dontDestroy)
        {
            Messenger<Levels>.AddListener(Messages.LEVEL_LOAD_START, new Callback<Levels>(this.OnLvlLoadDontDestroy));
        }
        else
        {
            Messenger<Levels>.AddListener(Messages.LEVEL_LOAD_START, new Callback<Levels>(this.OnLvlLoadDestroy));
        }
    }

    private void Start()
    {
        // An object flagged through DisableOnStart deactivates on its first Start, and through
        // OnDisable that hands it to the pool.
        if (this._disableOnStart)
        {
            base.gameObject.SetActive(false);
        }
    }

    private void OnDisable()
    {
        GameObjectFactory.PoolObject(this);
    }

    private void OnLvlLoadDontDestroy(Levels level)
    {
        base.transform.parent = null;
        base.gameObject.SetActive(false);
    }

    private void OnLvlLoadDestroy(Levels level)
    {
        base.transform.parent = null;
    }

    public bool DisableOnStart
    {
        set
        {
            this._disableOnStart = value;
        }
    }

    public int ReferenceID
    {
        get
        {
            return this._id;
        }
        set
        {
            this._id = value;
        }
    }


}
