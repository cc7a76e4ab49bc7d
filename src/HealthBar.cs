/*
 * Shows a health bar above a hitable object only while its health is partly lost. The first health
 * change strictly between 0 and max fetches a bar from the UI object manager; each later one
 * updates its fill. Full health, zero health or disposal deactivate the bar. LateUpdate keeps the
 * bar above the object, with the offset scaled by the object's size.
 */
using UnityEngine;

[RequireComponent(typeof(Hitable_Obj))]
public class HealthBar : MonoBehaviour 
{
    [SerializeField]
    private Vector3 _offset = Vector3.up;

    [SerializeField]
    private UIHealthBar _uiHealthbar;

    private UIHealthBar _healthBar;
    private Transform transform;
    private bool _hasHealthbar;
    private Hitable_Obj _obj;

    void Awake()
    {
        transform = base.transform;
        _obj = GetComponent<Hitable_Obj>();
        _obj.OnHealthChanged += OnHealthChanged;
        _obj.OnObjectDisposed += HideHealth;
        enabled = false;
    }

    void OnDestroy()
    {
        _obj.OnHealthChanged -= OnHealthChanged;
        _obj.OnObjectDisposed -= HideHealth;
    }

    private void OnHealthChanged(int health, int maxhealth)
    {
        // Example: 30 of 120 gives 0.25 and shows the bar; 120 of 120 gives 1 and hides it. A max
        // of zero gives NaN or infinity, which fails the range test and hides it.
        float p = (float)health / (float)maxhealth;
        if (p > 0f && p < 1f)
        {
            if (!_hasHealthbar)
            {
                _hasHealthbar = true;
                // The bar is fetched once per showing; HideHealth clears the flag, so the next
                // partial loss fetches again.
                _healthBar = UIGameObjectManager.Instance.GetObject(_uiHealthbar.gameObject).GetComponent<UIHealthBar>();
                _healthBar.Transform.position = transform.position + (_offset * _obj.CurrentSize);
                _healthBar.EnableSliders(true);
                enabled = true;
            }
            _healthBar.UpdateSlider(p);
        }
        else
        {
            HideHealth();
        }
    }

    private void HideHealth()
    {
        if (_hasHealthbar)
        {
            enabled = false;
            _healthBar.EnableSliders(false);
            _healthBar.gameObject.SetActive(false);
            _hasHealthbar = false;
        }
    }

    /// <summary>
    /// Enabled only while a bar is shown, so _healthBar is set whenever this runs.
    /// </summary>
    void LateUpdate()
    {
        _healthBar.Transform.position = transform.position + (_offset * _obj.CurrentSize);
    }
}
