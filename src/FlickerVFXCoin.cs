/*
 * Forwards the Drop's OnFlicker flag to the FlickerVFX on the same object: true starts the
 * blinking and false stops it.
 */
using UnityEngine;

public class FlickerVFXCoin : MonoBehaviour
{
    FlickerVFX _flicker;

    void Awake()
    {
        _flicker = GetComponent<FlickerVFX>();
        GetComponent<Drop>().OnFlicker += OnFlicker;
    }

    void OnDestroy()
    {
        GetComponent<Drop>().OnFlicker -= OnFlicker;
    }

    void OnFlicker(bool flicker)
    {
        if (flicker)
        {
            _flicker.StartFlicker();
        }
        else
        {
            _flicker.StopFlicker();
        }
    }
}
