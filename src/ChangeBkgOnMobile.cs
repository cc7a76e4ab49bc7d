using UnityEngine;

public class ChangeBkgOnMobile : MonoBehaviour {
  public Transform _transform;
  public Vector3 _newLocalPos;
  public Camera _backCam;
  public float _newBackCamViewDistance;

  /// <summary>
  /// Applied once in Awake; later edits to these fields have no effect.
  /// </summary>
  void Awake() {
    _transform.localPosition = _newLocalPos;
    _backCam.farClipPlane = _newBackCamViewDistance;
  }
}
