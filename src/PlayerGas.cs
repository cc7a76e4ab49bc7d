/*
 * Releases pooled gas bullets at the player once the PoisonGas stat is first received. That first
 * change enables the gas, drops the stat listener, hooks player disposal and starts a timer with a
 * random delay. Each timer tick spawns a bullet of random size at the player and restarts the
 * timer with a new random delay. When the player is disposed, one last bullet is spawned and the
 * timer stops.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerBehaviour))]
public class PlayerGas : MonoBehaviour
{
    public Bullet _b;
    public BrataVex.MinMaxFloatValue _fartSize;
    public BrataVex.MinMaxFloatValue _fartFrequency;

    public int _initFarts = 4;

    PlayerBehaviour _pBehaviour;

    bool _gasEnabled;
    TimeDelayPlayer _tdFart;

    void Awake()
    {

        _tdFart = TimerManager.AddTimerCallBack<TimeDelayPlayer>(
        delegate()
        {
            Fart(true);
        }, gameObject);

        _pBehaviour = GetComponent<PlayerBehaviour>();

        GameObjectFactory.InitPooledObjects(_b.gameObject, _initFarts);


        StatBonus.AddStatChangeListener(StatType.PoisonGas, OnGetPoisonGas);
    }

    void OnDestroy()
    {
        // Only one of the two subscriptions is live at a time, chosen by _gasEnabled.
        if (!_gasEnabled)
            StatBonus.RemoveStatChangeListener(StatType.PoisonGas, OnGetPoisonGas);
        else
            _pBehaviour.OnObjectDisposed -= OnPlayerDeath;
    }

    void OnGetPoisonGas(int val, int id)
    {
        if (!_gasEnabled)
        {
            _gasEnabled = true;
            StatBonus.RemoveStatChangeListener(StatType.PoisonGas, OnGetPoisonGas);

            _pBehaviour.OnObjectDisposed += OnPlayerDeath;
            // Each delay is drawn anew from _fartFrequency, so the intervals vary.
            _tdFart.StartDelay(_fartFrequency.RandomValue);
        }
    }

    void OnPlayerDeath()
    {
        Fart(false);
    }

    void Fart(bool repeat)
    {
        Bullet b = GameObjectFactory.GetObjectInstance(_b.gameObject, true).GetComponent<Bullet>();
        b.SetCustomBullet(_fartSize.RandomValue, 0, 0);
        b.BonusStats = null;
        b.Spawn(_pBehaviour.TransformContainer.position, Vector2.zero, BulletShooter.Player, false);

        if (repeat)
            _tdFart.StartDelay(_fartFrequency.RandomValue);
        else
            _tdFart.StopDelay();
    }


}
