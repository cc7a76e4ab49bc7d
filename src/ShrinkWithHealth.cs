/*
 * Ties an object's CurrentSize to its health fraction, and sets it back to 1 when the object is
 * destroyed.
 */
using UnityEngine;

public class ShrinkWithHealth : MonoBehaviour
{
    public Hitable_Obj _obj;
    public float _shrinkPercent = 0.1f;

    private void Awake()
    {
        if (_obj == null) _obj = GetComponent<Hitable_Obj>();

        _obj.OnHealthChanged += OnHealthChanged;
        _obj.OnObjectDestroyed += OnObjectDestroyed;
    }

    private void OnDestroy()
    {
        _obj.OnHealthChanged -= OnHealthChanged;
        _obj.OnObjectDestroyed -= OnObjectDestroyed;
    }

    private void OnObjectDestroyed()
    {
        _obj.CurrentSize = 1;
    }

    private void OnHealthChanged(int h, int m)
    {
        // With h 50 of m 100 and _shrinkPercent 0.1, size is 0.55. Mathf.Lerp clamps, so negative
        // health gives 0.1.
        _obj.CurrentSize = Mathf.Lerp(_shrinkPercent, 1, (float)h / (float)m);
    }
}
