/*
 * Gives this object's renderer, or else its particle system's renderer, its own copy of the
 * material with renderQueue set, and destroys that copy along with the object.
 */
using UnityEngine;

public class VFXRenderQueue : MonoBehaviour 
{
    public int renderQueue = 3000;

    private Material mMat;

    void Start()
    {
        Renderer ren = renderer;

        if (ren == null)
        {
            ParticleSystem ps = GetComponent<ParticleSystem>();
            if (ps != null) ren = ps.renderer;
        }

        if (ren != null)
        {
            // Copying first keeps the change off the shared material that other renderers use.
            mMat = new Material(ren.sharedMaterial);
            mMat.renderQueue = renderQueue;
            ren.material = mMat;
        }
    }

    void OnDestroy()
    {
        if (mMat != null) Destroy(mMat);
    }
}
