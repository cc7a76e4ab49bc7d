/*
 * While enabled, the referenced Animation keeps playing even off-screen; on disable it goes back
 * to culling based on renderers.
 */
using UnityEngine;

public class AnimationCullingOnEnable : MonoBehaviour 
{
    public Animation _anim;

	void OnEnable () 
    {
        _anim.cullingType = AnimationCullingType.AlwaysAnimate;
    }
	
	void OnDisable () 
    {
        _anim.cullingType = AnimationCullingType.BasedOnRenderers;
    }
}
