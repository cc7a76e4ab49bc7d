/*
 * Shows the boss banner when a boss spawns and hides it when the boss is killed, and updates the
 * name and health bar when boss health changes. On spawn the single clip plays backwards from its
 * end while the fade widgets' alpha rises with the fade timer. On a kill the clip plays forwards
 * while the alpha falls. Both phases last the clip's length, after which FadeComplete disables the
 * component, samples the matching end pose, restores renderer-based culling and, after a kill,
 * hides the container.
 */
using UnityEngine;

public class UIBossDisplay : MonoBehaviour 
{
	#region VARIABLES
	#region Private
	
	#endregion

	#region Protected
	[SerializeField]
	Animation _anim;

	[SerializeField]
	UILabel _label;

	[SerializeField]
	UISprite _txtBkg;

	[SerializeField]
	UIHealthBar _healthBar;

	[SerializeField]
	UIWidget[] _fadeObjects;

	[SerializeField]
	GameObject _bossContainer;

	float _animLength;
	string _animName;
	TimeDelay _tdFade;
	bool _fadeIn;
	#endregion
	#region Public
	#endregion
	#endregion
	
	#region CONSTRUCTOR
	#endregion
	
	#region FUNCTIONS
	#region Private
	//=======================================================
	void Awake ()
	//=======================================================
	{
		_tdFade = TimerManager.AddTimerCallBack<TimeDelay>(FadeComplete, this.gameObject);

		_animLength = _anim.clip.length;
		_animName = _anim.clip.name;

		Messenger<string, Color>.AddListener(Messages.BOSS_SPAWNED, OnBossSpawn);
		Messenger.AddListener(Messages.BOSS_KILLED, OnBossKilled);
		EnemyBoss.OnBossHealthChanged += OnHealthUpdate;
	}

	void Start()
	{
		// Poses the clip at its end time, which is also the pose a spawn starts from and a kill
		// finishes on.
		_anim.GetComponent<Animation>().gameObject.SampleAnimation(_anim.clip, _animLength);
		SetObjAlpha(0f);
		_anim.cullingType = AnimationCullingType.BasedOnRenderers;
	
		NGUITools.SetActive(_bossContainer, false);
	}

	void OnDestroy ()
	{
		EnemyBoss.OnBossHealthChanged -= OnHealthUpdate;
		Messenger<string, Color>.RemoveListener(Messages.BOSS_SPAWNED, OnBossSpawn);
		Messenger.RemoveListener(Messages.BOSS_KILLED, OnBossKilled);
	}

	void OnBossSpawn (string name, Color col)
	{
		NGUITools.SetActive(_bossContainer, true);
		_healthBar.EnableSliders(true);
		_label.text = name;
		MidevikValues.ApplyBkgColor(_txtBkg, col, _txtBkg.alpha);
		MidevikValues.ApplyTextColor(_label, col);
		SetObjAlpha(0f);
		_tdFade.StartDelay(_animLength);
		this.enabled = true;
		_fadeIn = true;

		//Play
		_anim.cullingType = AnimationCullingType.AlwaysAnimate;
		// A negative speed starting at the clip's end time plays the clip in reverse.
		_anim[_animName].speed = -1f;
		_anim[_animName].time = _animLength;
		_anim.Play();
	}

	void OnBossKilled ()
	{
		// AlwaysAnimate keeps the clip playing even when its renderers are culled, and
		// FadeComplete switches culling back afterwards.
		_anim.cullingType = AnimationCullingType.AlwaysAnimate;
		this.enabled = true;
		_fadeIn = false;
		_tdFade.StartDelay(_animLength);
		_anim[_animName].time = 0f;
		_anim[_animName].speed = 1f;
		_anim.Play();
	}

	void LateUpdate ()
	{
		// A fade-in follows the timer's progress directly, and a fade-out uses its complement.
		if (_fadeIn)
			SetObjAlpha(_tdFade.g_percentComplete);
		else
			SetObjAlpha(1f - _tdFade.g_percentComplete);
	}

	void FadeComplete ()
	{
		this.enabled = false;

		if (_fadeIn)
		{
			_anim.GetComponent<Animation>().gameObject.SampleAnimation(_anim.clip, 0f);
			_anim.cullingType = AnimationCullingType.BasedOnRenderers;
			SetObjAlpha(1f);
		}
		else	//fade out
		{
			_anim.GetComponent<Animation>().gameObject.SampleAnimation(_anim.clip, _animLength);
			_anim.cullingType = AnimationCullingType.BasedOnRenderers;
			NGUITools.SetActive(_bossContainer, false);
		}

		_anim.Stop();
	}

	void SetObjAlpha(float value)
	{
		for (int i = 0; i < _fadeObjects.Length; i++)
			_fadeObjects[i].alpha = value;
	}

	void OnHealthUpdate (float prev, float h, Color col, string name)
	{
		_label.text = name;
		_healthBar.UpdateSlider(h);
	}
	#endregion
	#region Protected
	#endregion
	#endregion
}
