/*
 * Heals the player at each wave start by the sum of all Resilience stat changes received. The
 * first change subscribes to wave-start messages once; later changes only raise the amount.
 */
using UnityEngine;

public class PlayerResilience : MonoBehaviour {

    public PlayerBehaviour _player;
    int _healAmount;

    bool _hasResilience;

    void Awake()
    {
        StatBonus.AddStatChangeListener(StatType.Resilience, OnResilience);
    }

    void OnDestroy()
    {
        StatBonus.RemoveStatChangeListener(StatType.Resilience, OnResilience);

        if(_hasResilience)
        {
            _hasResilience = false;
            Messenger<int>.RemoveListener(Messages.ENEMY_WAVE_STARTED, OnWaveStarted);
        }
    }

    void OnResilience(int value, int id)
    {
        // Values add up: changes of 2 and then 3 heal 5 per wave.
        _healAmount += value;

        if (!_hasResilience)
        {
            _hasResilience = true;
            Messenger<int>.AddListener(Messages.ENEMY_WAVE_STARTED, OnWaveStarted);
        }
    }

    void OnWaveStarted(int waveNum)
    {
        // Dead players are not healed.
        if (_player.g_isAlive)
        {
            _player.AddHealth(_healAmount);
        }
    }


}
