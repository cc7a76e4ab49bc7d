/*
 * Switches the skybox material whenever the environment controller reports a new environment.
 * Types listed in _mountainEnvironments get the mountains material with the skybox animation
 * disabled. Any other type gets the sunny material with the animation enabled.
 */
using UnityEngine;

public class SkyboxEnvironment : MonoBehaviour {

	public EnvironmentController _envController;
	public Material _sunnyMat;
	public Material _mountainsMat;
	public Animation _animSkybox;
	public Skybox _skyBox;
	
	[SerializeField]
	private EnvironmentType[] _mountainEnvironments;
	
	void Awake() {
		if(_envController != null) {
			_envController.OnEnvironmentSwitch += OnEnvSwitch;
		}
	}
	
	void OnDestroy() {
		if(_envController != null) {
			_envController.OnEnvironmentSwitch -= OnEnvSwitch;
		}
	}
	
	void OnEnvSwitch(EnvironmentType type) {
		Material a = _sunnyMat;
		_animSkybox.enabled = true;
		
		for(int b = 0; b < _mountainEnvironments.Length; b++) {
			if(_mountainEnvironments[b] == type) {
				_animSkybox.enabled = false;
				a = _mountainsMat;
				break;
			}
		}
		_skyBox.material = a;
	}
}
