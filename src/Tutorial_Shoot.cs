/*
 * Runs two tutorial waves. Awake deactivates both enemy groups and counts each disposal. After
 * _initDelay, the first target is activated and reset. When the count reaches the number of shoot
 * enemies, the counter is reused for the spell group, a timer brings in the spell targets after
 * _initSpellDelay, and Tut_Spell_5 is reported. When the spell count is reached, Complete is
 * reported.
 */
using UnityEngine;
using System;

public class Tutorial_Shoot : MonoBehaviour
{
    public static event Action<TutorialStep, float> OnTutorialStep;

    public Hitable_Obj _initTarget;
    public Hitable_Obj[] _shootEnemies;
    public Hitable_Obj[] _initSpellTarget;
    public Hitable_Obj[] _spellEnemies;

    public float _initDelay = 3f;
    public float _initSpellDelay = 1f;

    private int _numEnemies;
    private int _enemiesKilled;

    private TimeDelayPlayer _initTD;
    private TimeDelayPlayer _initTDSpells;

    private void Awake()
    {
        _initTD = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDComplete, gameObject);
        _initTDSpells = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDSpellsComplete, gameObject);

        for (int i = 0; i < _shootEnemies.Length; i++)
        {
            _shootEnemies[i].OnObjectDisposed += OnEnemyKilled;
            _shootEnemies[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < _spellEnemies.Length; i++)
        {
            _spellEnemies[i].OnObjectDisposed += OnEnemySpellKilled;
            _spellEnemies[i].gameObject.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        for (int i = 0; i < _shootEnemies.Length; i++)
        {
            _shootEnemies[i].OnObjectDisposed -= OnEnemyKilled;
        }

        for (int i = 0; i < _spellEnemies.Length; i++)
        {
            _spellEnemies[i].OnObjectDisposed -= OnEnemySpellKilled;
        }
    }

    private void Start()
    {
        _enemiesKilled = 0;
        _numEnemies = _shootEnemies.Length;

        _initTD.StartDelay(_initDelay);
    }

    private void TDComplete()
    {
        _initTarget.gameObject.SetActive(true);
        _initTarget.Reset();
    }

    private void TDSpellsComplete()
    {
        for (int i = 0; i < _initSpellTarget.Length; i++)
        {
            _initSpellTarget[i].gameObject.SetActive(true);
            _initSpellTarget[i].Reset();
        }
    }

    private void OnEnemyKilled()
    {
        _enemiesKilled += 1;

        // Example with 3 shoot enemies: the third disposal starts the spell wave.
        if (_enemiesKilled >= _numEnemies)
        {
            // The same counter is reused for the spell wave with a new goal.
            _enemiesKilled = 0;
            _numEnemies = _spellEnemies.Length;

            _initTDSpells.StartDelay(_initSpellDelay);

            if (OnTutorialStep != null)
            {
                OnTutorialStep(TutorialStep.Tut_Spell_5, 0);
            }
        }
    }

    private void OnEnemySpellKilled()
    {
        _enemiesKilled += 1;

        // The counter is not reset here, so each disposal at or past the goal reports Complete
        // again.
        if (_enemiesKilled >= _numEnemies)
        {
            if (OnTutorialStep != null)
            {
                OnTutorialStep(TutorialStep.Complete, 0);
            }
        }
    }
}
