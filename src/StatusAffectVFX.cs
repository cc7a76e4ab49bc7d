/*
 * Attaches a particle effect to whatever object the sibling StatusAffector affects. The effect is
 * spawned at the object's center and moved along with it every frame while this component is
 * enabled. Once the affect completes, the effect's emission is stopped, and when the effect
 * reports completion this object is turned off.
 */
using UnityEngine;

[RequireComponent(typeof(StatusAffector))]
public class StatusAffectVFX : MonoBehaviour 
{
	public VFX _vfx;
    public bool _scaleWithHost = true;

	private VFX _vfxChild;
	private Hitable_Obj _target;
	private bool _emitting;
	private float _distance;

	private void Awake()
	{
		StatusAffector sa = GetComponent<StatusAffector>();
		sa.OnTargetAffect += OnTargetAffect;
		sa.OnCompleteAffect += OnComplete;
		enabled = false;
	}

	private void OnDestroy()
	{
		StatusAffector sa = GetComponent<StatusAffector>();
        sa.OnTargetAffect -= OnTargetAffect;
        sa.OnCompleteAffect -= OnComplete;
	}

	private void Update()
	{
		_vfxChild.transform.position = _target.ObjectCenter + new Vector3(0, 0, -_distance);
	}

	private void OnTargetAffect(Hitable_Obj obj, StatBonus stats)
	{
		_distance = obj.ObjWidth;
        // The scale is half the object's width, so a width of 3 gives a scale of 1.5 and a z
        // offset of -3 in Update.
        _vfxChild = ParticleFactory.CreateParticle(_vfx, obj.ObjectCenter, _scaleWithHost ? _distance / 2f : 1f);
		_target = obj;
		_emitting = true;
		enabled = true;
	}

	private void OnComplete(bool complete)
	{
		if (_emitting)
		{
			_vfxChild.StopEmission();
			_vfxChild.OnVFXComplete += StopUpdate;
			_emitting = false;
		}	
	}

	private void StopUpdate()
	{
		_vfxChild.OnVFXComplete -= StopUpdate;
		enabled = false;
		gameObject.SetActive(false);
	}
}
