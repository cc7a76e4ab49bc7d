/*
 * Drives every EnvironmentGenerator together. When the load screen begins fading in, it generates
 * the configured starting type, and each Generate call fans out to all generators before raising
 * OnEnvironmentSwitch.
 */
using System;
using UnityEngine;

public class EnvironmentController : MonoBehaviour {
	[SerializeField]
	private EnvironmentGenerator[] _environments;

	[SerializeField]
	private EnvironmentType _envStart;

	private Renderer[] _previousGrounds;

	public event Action<EnvironmentType> OnEnvironmentSwitch;

	private void Awake() {
		// LoadScreen.OnLoad is static, so OnDestroy must unsubscribe.
		LoadScreen.OnLoad += OnLoadingLvl;
	}

	private void OnDestroy() {
		LoadScreen.OnLoad -= OnLoadingLvl;
	}

	private void OnLoadingLvl(LoadStatus status) {
		if (status == LoadStatus.StartFadeIn) {
			Generate(_envStart);
		}
	}

	public void Generate(EnvironmentType type) {
		for (int i = 0; i < _environments.Length; i++) {
			_environments[i].Generate(type);
		}
		if (OnEnvironmentSwitch != null) {
			OnEnvironmentSwitch(type);
		}
	}

	public void DestroyAll() {
		Debug.Log("Fix me");
	}

	public EnvironmentType EnvironmentType {
		get {
			return _envStart;
		}
	}
}
