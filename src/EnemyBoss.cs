/*
 * Reports a boss's lifecycle and health. Reset broadcasts BOSS_SPAWNED and sets the static count
 * to 1, and disposal broadcasts BOSS_KILLED and sets it to 0. Each health change raises a static
 * event with the previous and new health fractions, the UI colour and the name.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Hitable_Obj))]
public class EnemyBoss : MonoBehaviour
{
    public static event Action<float, float, Color, string> OnBossHealthChanged;

    public string _name = "Boss";
    public Color _uiColor = Color.gray;

    private static int _bossCount = 0;

    public static int BossCount
    {
        get
        {
            return _bossCount;
        }
    }

    private Hitable_Obj _obj;

    private float _previousHealth;

    private void Awake()
    {
        _obj = GetComponent<Hitable_Obj>();
        _obj.OnObjectReset += OnEReset;
        _obj.OnObjectDisposed += OnEDisposed;
        _obj.OnHealthChanged += OnHealthChanged;
    }

    private void OnDestroy()
    {
        _obj.OnObjectReset -= OnEReset;
        _obj.OnObjectDisposed -= OnEDisposed;
        _obj.OnHealthChanged -= OnHealthChanged;
    }

    private void OnEReset()
    {
        // A fraction of 1 means full health, so the first change animates from full.
        _previousHealth = 1;
        _bossCount = 1;

        Messenger<string, Color>.Broadcast(Messages.BOSS_SPAWNED, _name, _uiColor);
    }

    private void OnEDisposed()
    {
        _bossCount = 0;
        Messenger.Broadcast(Messages.BOSS_KILLED);
    }

    private void OnHealthChanged(int h, int m)
    {
        // _previousHealth is updated only while something listens.
        if (OnBossHealthChanged != null)
        {
            // With h 30 and m 120 the fraction is 0.25. Negative health gives 0.
            float healthToFloat = (float)h / (float)m;
            if (healthToFloat < 0) healthToFloat = 0;

            OnBossHealthChanged(_previousHealth, healthToFloat, _uiColor, _name);

            _previousHealth = healthToFloat;
        }
    }
}
