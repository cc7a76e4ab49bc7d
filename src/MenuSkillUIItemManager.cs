/*
 * Copies the start x positions of four MenuSkillMinMax markers into static fields, exposes them
 * through static getters, then raises the static OnMinMaxReady event. The copy is scheduled
 * through a TimeDelay that Awake creates and Start starts with zero delay.
 */
using System;
using UnityEngine;

public class MenuSkillUIItemManager : MonoBehaviour {
	public static event Action OnMinMaxReady;

	public MenuSkillMinMax _minTransform;
	public MenuSkillMinMax _minShrinkTransform;
	public MenuSkillMinMax _maxTransform;
	public MenuSkillMinMax _maxShrinkTransform;

	/// <summary>
	/// These are static, so every instance shares them, and each manager that runs MinMaxReady
	/// overwrites the values.
	/// </summary>
	private static float _min;
	private static float _minShrink;
	private static float _max;
	private static float _maxShrink;

	private TimeDelay _tdMinMaxReady;

	private void Awake() {
		_tdMinMaxReady = TimerManager.AddTimerCallBack<TimeDelay>(()=>{ MinMaxReady(); }, gameObject);
	}

	private void Start() {
		_tdMinMaxReady.StartDelay(0f);
	}

	private void MinMaxReady() {
		_min = _minTransform.StartPos;
		_minShrink = _minShrinkTransform.StartPos;
		_max = _maxTransform.StartPos;
		_maxShrink = _maxShrinkTransform.StartPos;
		if (OnMinMaxReady != null) {
			OnMinMaxReady();
		}
	}

	public static float MinStartShrink {
		get { return _minShrink; }
	}

	public static float MaxStartShrink {
		get { return _maxShrink; }
	}
	public static float Min {
		get { return _min; }
	}
	public static float Max {
		get { return _max; }
	}
}
