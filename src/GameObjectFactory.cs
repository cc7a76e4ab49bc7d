/*
 * Pools GameObjects by the instance ID of their source prefab, keeping one active list and one
 * inactive list per prefab. GetObjectInstance pops an inactive instance and reactivates it, or
 * instantiates a new one, and records it as active; PoolObject moves an instance back to the
 * inactive list. InitPooledObjects prewarms only until the helper MonoBehaviour it spawns reaches
 * Start. The helper's OnDestroy clears the flags, which reopens prewarming after the helper is
 * destroyed, for example on a scene load. Instances created as persistent survive scene loads; the
 * others unregister themselves when destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class GameObjectFactory
{
    #region Variables

    private static bool _factoryInitialized = false;
    private static bool _isInitializing = false;
    private static bool _isQuitting = false;

    /// <summary>
    /// Keyed by the prefab's GetInstanceID, so every copy of one prefab shares a single list.
    /// </summary>
    private static Dictionary<int, BetterList<PoolableObject>> _activeGameObjects = new Dictionary<int, BetterList<PoolableObject>>();
    private static Dictionary<int, BetterList<PoolableObject>> _inactiveGameObjects = new Dictionary<int, BetterList<PoolableObject>>();

    public static bool FactoryInitialized
    { get { return _factoryInitialized; } }
    #endregion

    #region Virtuals

    /// <summary>
    /// Unity calls these methods on the hidden helper object, and they drive the static factory
    /// flags.
    /// </summary>
    private class GameObjectFactoryInitObj : MonoBehaviour
    {
        private void Start()
        { GameObjectFactory.InitializeComplete(); }

        private void OnDestroy()
        { GameObjectFactory.OnNewLevelLoaded(); }

        private void OnApplicationQuit()
        { GameObjectFactory.GameQuit(); }
    }

    private static void OnNewLevelLoaded()
    {
        _factoryInitialized = false;
        _isInitializing = false;
    }

    private static void InitializeComplete()
    {
        _factoryInitialized = true;
    }

    private static void GameQuit()
    {
        _isQuitting = true;
    }

    #endregion

    #region Helpers

    public static void InitPooledObjects(GameObject obj)
    { InitPooledObjects(obj, 1); }
    public static void InitPooledObjects(GameObject obj, int amount)
    { InitPooledObjects(obj, amount, true); }
    public static void InitPooledObjects(GameObject obj, int amount, bool dontDestroy)
    {
        // Once the helper's Start has run, further prewarm requests are ignored.
        if (!_factoryInitialized)
        {
            if (!_isInitializing)
            {
                _isInitializing = true;
                // The _isInitializing flag ensures only one helper is created per initialization
                // cycle.
                new GameObject("Initialize Obj").AddComponent<GameObjectFactoryInitObj>();
            }
            ForceInitPooledObjects(obj, amount, dontDestroy);
        }
    }

    public static void ForceInitPooledObjects(GameObject obj, int amount, bool dontDestroy)
    {
        // Counts inactive instances first and adds active ones only if those fall short, so amount
        // is a target for total instances. Example: amount 5 with 2 inactive and 1 active creates
        // 2 more.
        int index = obj.GetInstanceID();
        int numObjs = 0;
        if (_inactiveGameObjects.ContainsKey(index))
        { numObjs += _inactiveGameObjects[index].size; }

        if (numObjs < amount)
        {
            if (_activeGameObjects.ContainsKey(index))
            { numObjs += _activeGameObjects[index].size; }

            if (numObjs < amount)
            {
                int moreObjectsNeeded = amount - numObjs;
                numObjs += moreObjectsNeeded;

                for (int i = 0; i < moreObjectsNeeded; i++)
                {
                    PoolableObject poolableObj = CreatePoolableObject(obj, dontDestroy);

                    // New prewarmed instances are registered as active and flagged DisableOnStart,
                    // rather than being placed straight into the inactive list.
                    ChangePoolableList(_activeGameObjects, poolableObj, PoolableList.Add);

                    poolableObj.DisableOnStart = true;
                }
            }
        }
    }

    public static GameObject GetObjectInstance(GameObject obj, bool persist = true)
    {
        PoolableObject poolableObj = null;

        int index = obj.GetInstanceID();

        // Reuses an instance only when an inactive one exists. Otherwise it instantiates, even for
        // a prefab that was never prewarmed.
        if (_inactiveGameObjects.ContainsKey(index) && _inactiveGameObjects[index].size > 0)
        {
            poolableObj = _inactiveGameObjects[index].Pop();
            poolableObj.gameObject.SetActive(true);
        }
        else
        { poolableObj = CreatePoolableObject(obj, persist); }

        // Both paths register the instance as active, so GetActiveObjectInstance and PoolObject
        // can find it.
        ChangePoolableList(_activeGameObjects, poolableObj, PoolableList.Add);

        return poolableObj.gameObject;
    }

    public static GameObject GetActiveObjectInstance(GameObject obj)
    {
        GameObject go = null;

        int index = obj.GetInstanceID();

        // Returns the first active instance of the prefab, or null. It does not reactivate or move
        // anything.
        if (_activeGameObjects.ContainsKey(index) && _activeGameObjects[index].size > 0)
        { go = _activeGameObjects[index][0].gameObject; }

        return go;
    }

    public static void RemoveInactiveInstances(GameObject obj)
    {
        BetterList<PoolableObject> list = null;

        // Destroys every inactive instance of the prefab and releases the list. Destruction is
        // skipped while the application is quitting.
        if (_inactiveGameObjects.TryGetValue(obj.GetInstanceID(), out list))
        { DestroyAndClearList(list); }
    }

    public static void PoolObject(PoolableObject obj)
    {
        ChangePoolableList(_activeGameObjects, obj, PoolableList.Remove);
        ChangePoolableList(_inactiveGameObjects, obj, PoolableList.Add);
    }

    private static void RemoveInstance(PoolableObject obj)
    {
        // Handler for non-persistent instances. It unsubscribes first, then drops the instance
        // from the inactive list and releases the list once it is empty.
        obj.ObjectDestroyed -= RemoveInstance;

        BetterList<PoolableObject> list = _inactiveGameObjects[obj.ReferenceID];
        list.Remove(obj);
        if (list.size == 0)
        { list.Release(); }
    }

    private static PoolableObject CreatePoolableObject(GameObject obj, bool dontDestroy)
    {
        PoolableObject poolableObj = null;
        GameObject instance = Object.Instantiate(obj) as GameObject;

        poolableObj = instance.GetComponent<PoolableObject>();
        if (poolableObj == null)
        { poolableObj = instance.AddComponent<PoolableObject>(); }

        // Stamping the source prefab's ID files the copy under the same key as its prefab in both
        // dictionaries.
        poolableObj.ReferenceID = obj.GetInstanceID();

        poolableObj.DontDestroy(dontDestroy);

        // Persistent copies are marked DontDestroyOnLoad; non-persistent copies subscribe
        // RemoveInstance to their destruction.
        if (!dontDestroy)
        { poolableObj.ObjectDestroyed += RemoveInstance; }
        else
        { Object.DontDestroyOnLoad(instance); }

        return poolableObj;
    }

    private enum PoolableList
    {
        Remove,
        Add
    }

    private static void ChangePoolableList(Dictionary<int, BetterList<PoolableObject>> dic, PoolableObject obj, PoolableList status)
    {
        BetterList<PoolableObject> list = null;

        // An unknown key gets an empty list first, so a Remove on an unseen prefab leaves an empty
        // list behind.
        if (!dic.TryGetValue(obj.ReferenceID, out list))
        {
            list = new BetterList<PoolableObject>();
            dic.Add(obj.ReferenceID, list);
        }

        if (status == PoolableList.Add)
        { list.Add(obj); }
        else
        { list.Remove(obj); }
    }

    private static void DestroyAndClearList(BetterList<PoolableObject> list)
    {
        if (!_isQuitting)
        {
            for (int i = 0; i < list.size; i++)
            { Object.Destroy(list[i].gameObject); }

            list.Release();
        }
    }

    #endregion
}
