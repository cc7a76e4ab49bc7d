/*
 * Ties a pooled particle effect to a bullet. Each spawn creates the effect scaled to the bullet,
 * and LateUpdate keeps it on the followed transform. Disposal, or an earlier timer when
 * _clearEarly is set, stops its emission and lets the effect finish on its own.
 */
using UnityEngine;

public class VFXBulletFollow : MonoBehaviour 
{
	public Bullet _bulletParent;
	public Transform _followTransform;
	public bool _offsetBulletWidth;
	public bool _clearEarly;
    public bool _scaleWithParent = true;
    public bool _scaleRelativeToInitRadius = true;
	public VFX _vfx;

	private VFX _vfxChild;
	private Transform _vfxTransform;
	private bool _vfcActive;
	private TimeDelayPlayer _tdClearEarly;
	private Vector3 _offset;

    public void Init(int count)
    {
        // Pre-creates count pooled copies of the effect prefab.
        GameObjectFactory.InitPooledObjects(_vfx.gameObject, count, false);
    }

    public void Remove()
    {
        GameObjectFactory.RemoveInactiveInstances(_vfx.gameObject);
    }
	
	private void Awake()
	{
		if (_clearEarly)
        {
			_tdClearEarly = TimerManager.AddTimerCallBack<TimeDelayPlayer>(DetachVFX,
														       gameObject);
        }
		_bulletParent.OnBulletSpawned += CreateVFX;
        _bulletParent.OnBulletDisposed += DetachVFX;
		enabled = false;
		if (_followTransform == null)
		{
			_followTransform = _bulletParent.transform;
		}
	}

	private void OnDestroy()
	{
        _bulletParent.OnBulletSpawned -= CreateVFX;
        _bulletParent.OnBulletDisposed -= DetachVFX;
	}

	private void CreateVFX()
	{
		float scale = 1;
        if (_scaleWithParent)
        {
            if (_scaleRelativeToInitRadius)
            {
			    // For the relative scale, a radius of 0.3 from an initial 0.2 gives 1.5; otherwise
			    // the scale is the diameter, here 0.6.
			    scale = _bulletParent.g_bulletRadius / _bulletParent.g_bulletInitRadius;
            }
            else
            {
                scale = _bulletParent.g_bulletRadius * 2;
            }
        }
		_vfxChild = ParticleFactory.CreateParticle(_vfx, transform.position, scale);
		_vfxTransform = _vfxChild.transform;
		_vfcActive = true;
		enabled = true;
		_offset = _offsetBulletWidth ?
            new Vector3(0, 0, -2 * _bulletParent.g_bulletRadius)
		    : Vector3.zero;
		if (_clearEarly)
        {
			// Emission stops one effect lifetime before the bullet's LifetTime is up: for example,
			// 2 - 0.5 gives 1.5 s.
			_tdClearEarly.StartDelay(_bulletParent.LifetTime - _vfxChild.LongestLifetime);
        }
	}

	private void LateUpdate()
	{
		_vfxTransform.position = _followTransform.position + _offset;
	}

	private void DetachVFX()
	{
		// The flag makes a second call, such as the early timer followed by disposal, do nothing.
		if (_vfcActive)
		{
			_vfcActive = false;
			enabled = false;
			_vfxChild.StopEmission();
		}
	}
}
