/*
 * Holds one set of fog settings. Apply copies all four of them onto Unity's global RenderSettings,
 * replacing the current scene fog.
 */
using UnityEngine;

public class RenderSettingsComponent : MonoBehaviour {
  public bool fog = false;
  public Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1);
  public FogMode fogMode = FogMode.ExponentialSquared;
  public float fogDensity = 0.01f;

  public void Apply() {
    RenderSettings.fog = fog;
    RenderSettings.fogColor = fogColor;
    RenderSettings.fogMode = fogMode;
    RenderSettings.fogDensity = fogDensity;
  }
}
