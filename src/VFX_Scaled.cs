/*
 * Serializable VFX entry with a center offset and a scale adjustment value.
 */
using UnityEngine;

[System.Serializable]
public class VFX_Scaled {

	public VFX _vfx;

	public Vector3 _centerOffset;

	public float _scaleAdjust = 1f;
}
