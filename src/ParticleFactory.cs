/*
 * Spawns a persistent pooled VFX instance from a prefab, detaches it from any parent, places,
 * rotates and scales it, then starts playback. A null prefab yields null. The overloads default
 * the scale to 1 and the rotation to identity.
 */
using UnityEngine;

public class ParticleFactory
{
    #region Helpers
    public static VFX CreateParticle(VFX p, Vector3 pos)
    { return CreateParticle(p, pos, 1); }
    public static VFX CreateParticle(VFX p, Vector3 pos, float scale)
    { return CreateParticle(p, pos, scale, Quaternion.identity); }
    public static VFX CreateParticle(VFX p, Vector3 pos, float scale, Quaternion rot)
    {
        if (p != null)
        {
            VFX obj = GameObjectFactory.GetObjectInstance(p.gameObject, true).GetComponent<VFX>();
            // A reused instance keeps its old parent. Clearing the parent stops it from following
            // that transform.
            obj.transform.parent = null;
            obj.transform.position = pos;
            obj.transform.rotation = rot;
            obj.Scale(scale);
            obj.Play();
            return obj;
        }

        return null;
    }
    #endregion
}
