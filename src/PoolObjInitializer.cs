/*
 * On Awake, registers each configured prefab with GameObjectFactory's pool, passing its instance
 * count and persist flag.
 */
using System;
using UnityEngine;

public class PoolObjInitializer : MonoBehaviour
{
    public InitializeObj[] _objs;

    private void Awake()
    {
        for (int i = 0; i < this._objs.Length; i++)
        {
            GameObjectFactory.InitPooledObjects(this._objs[i].obj, this._objs[i].count, this._objs[i].persist);
        }
    }

    [Serializable]
    public class InitializeObj
    {
        public GameObject obj;
        public int count;
        /// <summary>
        /// Persist is on unless an entry turns it off.
        /// </summary>
        public bool persist = true;
    }


}
