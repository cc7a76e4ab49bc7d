// Stand-in for NGUI (NGUITools): the helper calls the scripts make, done on the object model.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	// Widgets re-find their panel after a reparent; nothing is drawn, so there is nothing to refresh.
	public static void MarkParentAsChanged(GameObject go) { }

	// Puts every child under t (not t itself) on the layer.
	public static void SetChildLayer(Transform t, int layer)
	{
		foreach (Transform child in t.GetComponentsInChildren<Transform>(true))
		{
			if (child != t) child.gameObject.layer = layer;
		}
	}
}
