/*
 * Enlarges its transform each time a listened stat reports a change whose id matches _scaleOnId.
 * The scale grows linearly from the value captured in Start and is capped at _maxScale. Example:
 * at 0.1 per event the scale reaches 1.5× after five events and hits the 2.5 cap after fifteen.
 */
using UnityEngine;

public class ScaleOnStat : MonoBehaviour
{
    public PlayerFamiliar _familiar;

    public StatType[] _stats;
    public int _scaleOnId;
    public float _scalePerStat = 0.1f, _maxScale = 2.5f;
    private Vector3 _initScale;
    private int _scaleCount;

    private void Awake()
    {
        for (int i = 0; i < _stats.Length; i++)
        { StatBonus.AddStatChangeListener(_stats[i], OnStat); }
    }

    private void OnDestroy()
    {
        for (int i = 0; i < _stats.Length; i++)
        { StatBonus.RemoveStatChangeListener(_stats[i], OnStat); }
    }

    private void Start()
    { _initScale = transform.localScale; }

    private void OnStat(int amnt, int id)
    {
        if (_scaleOnId == id)
        {
            // Counts matching events. The amnt value does not affect the size.
            _scaleCount++;

            float scale = 1 + (_scalePerStat * _scaleCount);

            if (scale > _maxScale)
            { scale = _maxScale; }

            transform.localScale = _initScale * scale;
        }
    }
}
