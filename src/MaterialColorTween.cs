/*
 * Fades a renderer's material alpha from its starting value to zero once it is enabled. A start
 * timer runs for _startDelay and then starts a second timer of _disappearTime, enabling Update for
 * the fade. When the second timer ends, the renderer is hidden and Update stops.
 */
using UnityEngine;

public class MaterialColorTween : MonoBehaviour
{
    [SerializeField] float _startDelay = 0f;
    [SerializeField] float _disappearTime = 0f;
    TimeDelayPlayer _tDelayDisappear;
    TimeDelayPlayer _tDelayStart;
    Renderer _renderer;
    float _initAlpha;

    void Awake()
    {
        _renderer = GetComponent<Renderer>();
        // The starting alpha is read once, so every fade begins from this value.
        _initAlpha = _renderer.material.color.a;
        _tDelayDisappear = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => { _renderer.enabled = false; enabled = false; }, gameObject);
        _tDelayStart = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => { _tDelayDisappear.StartDelay(_disappearTime); enabled = true; }, gameObject);
        enabled = false;
    }

    void OnEnable()
    {
        _tDelayStart.StartDelay(_startDelay);
    }

    void Update()
    {
        Color color = _renderer.material.color;
        // Alpha falls in proportion to timer progress; for example, a starting alpha of 0.8 at 25%
        // complete gives 0.6.
        _renderer.material.color = new Color(color.r, color.g, color.b, _initAlpha - _initAlpha * _tDelayDisappear.g_percentComplete);
    }
}
