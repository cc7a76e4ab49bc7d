/*
 * Shows or hides its own game object when a change arrives for the chosen stat and id. Start sets
 * the object to the opposite of _activate, and listens only if there is no Renderer or the
 * Renderer is enabled. In one-shot mode, the first match applies _activate and stops listening. In
 * reverse mode it keeps listening and shows the object while the stat value is nonzero.
 */
using UnityEngine;

/// <summary>
/// This is for objects that activate by stats
/// </summary>
public class PlayerDressStat : MonoBehaviour
{
    [SerializeField]
    StatType _stat;
    [SerializeField]
    int _statID;
    [SerializeField]
    bool _activate = true;
    [SerializeField]
    bool _reverseActiveOnZero;

    private bool _added;
    private bool _activatable;

    private void Start()
    {
        Renderer r = GetComponent<Renderer>();
        _activatable = r == null || r.enabled;
        if (_activatable)
            StatBonus.AddStatChangeListener(_stat, OnGetStat);
        gameObject.SetActive(!_activate);
    }

    private void OnDestroy()
    {
        // The listener is still registered here unless a one-shot match already removed it.
        if (_activatable && (!_added || _reverseActiveOnZero))
            StatBonus.RemoveStatChangeListener(_stat, OnGetStat);
    }

    private void OnGetStat(int stat, int id)
    {

        if (id == _statID)
        {
            _added = true;

            if (!_reverseActiveOnZero)
            {
                gameObject.SetActive(_activate);
                StatBonus.RemoveStatChangeListener(_stat, OnGetStat);
            }
            else
                gameObject.SetActive(stat != 0);
        }
    }
}
