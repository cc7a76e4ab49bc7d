/*
 * Tints the materials of a hittable object, using per-renderer material instances cached in Awake.
 * A hit sets a flash value that Update lowers over time and writes to the damage-percent property,
 * and the component disables itself when the flash reaches zero. Status events set the
 * damage-status color, and when one status completes the color falls back to another active status
 * or to white. SetAlpha writes the alpha property.
 */
using UnityEngine;

[RequireComponent(typeof(Hitable_Obj))]
public class HitableObjHitVFX : MonoBehaviour
{
    public float m_flashPercent = 0.66f;
    public float m_flashVanishSpeed = 1.5f;
	[SerializeField] Renderer[] _renderers;
	Material[] _cachedMats;
    
	float _alpha = 1f;
    float _flashPercent;

    Hitable_ObjStatus _objStatus;

    int _idDamage;
    int _idStatus;
    int _idAlpha;

	void Awake()
	{
        // Update only runs while a flash is fading.
        enabled = false;
		// Without assigned renderers, it falls back to the skinned mesh renderers among the
		// children.
		if (_renderers.Length == 0)
		{
			_renderers = GetComponentsInChildren<SkinnedMeshRenderer>();
		}
		_cachedMats = new Material[_renderers.Length];
		for (int i = 0; i < _cachedMats.Length; i++)
		{
			// Renderer.material returns an instance for each renderer, and property writes go to
			// the cached instances.
			_cachedMats[i] = _renderers[i].material;
		}
        
		SetDamagePercent(0f);
        Hitable_Obj obj = GetComponent<Hitable_Obj>();
        obj.OnObjectDamaged += ObjectHit;
		obj.Status.OnStatusActivated += ActivateStatusEffect;
		obj.Status.OnStatusComplete += OnStatusComplete;
        obj.OnObjectReset += OnObjReset;
		_objStatus = obj.Status;
	}

    void OnDestroy()
    {
        Hitable_Obj obj = GetComponent<Hitable_Obj>();
        if (obj != null)
        {
            obj.OnObjectDamaged -= ObjectHit;
	        obj.Status.OnStatusActivated -= ActivateStatusEffect;
		    obj.Status.OnStatusComplete -= OnStatusComplete;
            obj.OnObjectReset -= OnObjReset;
        }
    }
    
	/// <summary>
	/// Call this after a renderer's material is swapped, so the cache points at the new instances;
	/// it also resets their status color to white.
	/// </summary>
	public void MaterialWasUpdated()
	{
		for (int i = 0; i < _cachedMats.Length; i++)
		{
			_cachedMats[i] = _renderers[i].material;
			_cachedMats[i].SetColor(UserData.DAMAGE_STATUS, Color.white);
		}
	}

    void Update()
    {
        // With the default values, a flash of 0.66 falling by 1.5 per second fades in 0.44 s.
        _flashPercent -= m_flashVanishSpeed * GameDelta.g_playerDTime;
        if (_flashPercent < 0f)
        {
            _flashPercent = 0f;
            enabled = false;
        }
        SetDamagePercent(_flashPercent);
    }

	public void SetAlpha(float value)
	{
		for (int i = 0; i < _cachedMats.Length; i++)
			_cachedMats[i].SetFloat(UserData.ALPHA, value);
		_alpha = value;
	}

    void OnObjReset()
    {
        _flashPercent = 0;
        enabled = false;
        SetDamagePercent(_flashPercent);
    }

	void ObjectHit(int dmg, Vector3 pos, PopTextType pType)
	{
        // Every hit restarts the flash at full strength instead of adding to it.
        _flashPercent = m_flashPercent;
        enabled = true;
	}

	void SetDamagePercent(float percent)
	{
		for (int i = 0; i < _cachedMats.Length; i++)
			_cachedMats[i].SetFloat(UserData.DAMAGE_PERCENT, percent);
	}

	void StopStatusEffectColors()
	{
		for (int i = 0; i < _cachedMats.Length; i++)
		{
			_cachedMats[i].SetColor(UserData.DAMAGE_STATUS, Color.white);
		}
	}

	void ActivateStatusEffect(StatusAffector sA)
	{
		for (int i = 0; i < _cachedMats.Length; i++)
		{
			_cachedMats[i].SetColor(UserData.DAMAGE_STATUS, sA.StatusColor);
		}
	}

	/// <summary>
	/// A status that ends with complete false leaves the color unchanged.
	/// </summary>
	void OnStatusComplete(StatusAffector sA, bool complete)
	{
		if (complete)
		{
			bool stopColor = true;
			// Scans the statuses in enum order and shows the first one that is still active, other
			// than the one that just ended; if none is found, the color goes back to white.
			for (int i = 0; i < Hitable_ObjStatus.NUM_STATUSES; i++)
			{
				StatusEffect sEffect = (StatusEffect)i;
				if (_objStatus.CheckStatusActive(sEffect) && sA.StatusEffect != sEffect)
				{
					ActivateStatusEffect(_objStatus.GetStatus(sEffect));
					stopColor = false;
					break;
				}
			}
			if (stopColor)
			{
				StopStatusEffectColors();
			}
		}
	}

    public float Alpha
    {
        get { return _alpha; }
    }
}
