/*
 * At start, scans every active GameObject and logs the name of each one on the EnvironmentGen
 * layer.
 */
using UnityEngine;


public class testfindtag : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    GameObject[] objs = GameObject.FindObjectsOfType<GameObject>();

	    for(int i = 0; i < objs.Length; i++)
	    {
	        // NameToLayer returns -1 for an undefined layer name, so no object matches and nothing
	        // is logged.
	        if (objs[i].layer == LayerMask.NameToLayer("EnvironmentGen"))
	        {
	            Debug.Log(objs[i].transform.name);
	        }
	    }
    }
}
