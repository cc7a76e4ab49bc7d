/*
 * Picks the mobile fog settings on Android or iPhone players and the standalone settings
 * everywhere else. It applies them on Awake and again whenever a LEVEL_LOAD_START message arrives.
 */
using UnityEngine;

public class SceneFogSetter : MonoBehaviour {
  public RenderSettingsComponent _mobile;
  public RenderSettingsComponent _standalone;

  private RenderSettingsComponent _render;

  #region Monobehavior Callbacks
  void Awake() {
    _render = (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) ? _mobile : _standalone;

    _render.Apply();

    Messenger<Levels>.AddListener(Messages.LEVEL_LOAD_START, OnLoadLevel);
  }
  /// <summary>
  /// Removing the listener keeps the messenger from calling a destroyed component.
  /// </summary>
  void OnDestroy() {
    Messenger<Levels>.RemoveListener(Messages.LEVEL_LOAD_START, OnLoadLevel);
  }
  #endregion

  private void OnLoadLevel(Levels level) {
    _render.Apply();
  }
}
