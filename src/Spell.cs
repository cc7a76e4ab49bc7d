/*
 * Runs one spell activation: it works out the cooldown, stack limit and lifetime from the caster's
 * stats, raises OnSpellSpawned for the behaviors on the object, and times the end. Every ending,
 * whether from the life timer, KillSpell or a zero-length spell, goes through Dispose. Dispose
 * fires OnSpellComplete, a one-shot custom callback and the cooldown callback, then deactivates
 * the object, which resets the stack count. The stack bonus listener is registered only while the
 * object is enabled.
 */
using UnityEngine;
using System;

public class Spell : MonoBehaviour
{
  public delegate void SpellEventPos (PlayerBehaviour user, Vector3 startPos, Vector3 target, StatBonus attributes);
  public event SpellEventPos OnSpellSpawned;
  public event Action OnSpellRefresh;
  public event Action OnSpellComplete;
  public event Action OnSpellMaxStackUpdate;
  public UIItemSort _uiItemSort = UIItemSort.Passive;
  
  [SerializeField]
  private float _coolDown = 5;
  [SerializeField]
  private StatType _stackBonus;
  [SerializeField]
  private StatType _lifeBonus;
  [SerializeField]
  private int _id = -1;
  [SerializeField]
  private UISpell _uIDisplay;
  [SerializeField]
  private float _baseLife;
  [SerializeField]
  private int _maxStacks;

  private int _stackCount;
  private float _life;
  private Action<float> StartCoolDown;
  private TimeDelayPlayer _tDelayLife;
  private event Action OnCompleteCallback;
  private int _newMaxStacks;
  private float _newCooldown;

  public Action CustomCompleteCallback { set { OnCompleteCallback = value; } } 

  public UISpell UIDisplay { get { return _uIDisplay; } }
  public bool CanStack { get { return _newMaxStacks > 0; } }
  public float Life { get { return _life; } }
  public float CoolDown { get { return _newCooldown; } }
  public int StackCount { get { return _stackCount; } }
  public int MaxStacks { get { return _newMaxStacks; } }
  /// <summary>
  /// True once the count reaches the limit; a limit of zero means the spell never stacks.
  /// </summary>
  public bool HasMaxStacks { get { return _newMaxStacks > 0 && ! (_stackCount < _newMaxStacks); } }
  public bool IsPermanent { get { return _baseLife == 0; } }
  public int SpellID { get { return _id; } }

  private void Awake()
  {
    _tDelayLife = TimerManager.AddTimerCallBack<TimeDelayPlayer>(Dispose, gameObject);
    if(_uIDisplay != null)
    {
      GameObjectFactory.InitPooledObjects(_uIDisplay.gameObject, 2);
    }
  }

  private void OnEnable()
  {
    if(_stackBonus != StatType.None)
    {
      StatBonus.AddStatChangeListener(_stackBonus, OnStackBonusItem);
    }
  }

  private void OnDisable()
  {
    if(_stackBonus != StatType.None)
    {
      StatBonus.RemoveStatChangeListener(_stackBonus, OnStackBonusItem);
    }
    _stackCount = 0;
  }

  public void Spawn(PlayerBehaviour user, Vector3 target, StatBonus attributes, 
    Action<float> SpellLengthCB, Action<float> CooldownCB)
  {
    SpawnCustomDuration(user, target, attributes, SpellLengthCB, CooldownCB, _baseLife);
  }

  public void SpawnCustomDuration(PlayerBehaviour user, Vector3 target, StatBonus attributes, 
    Action<float> SpellLengthCB, Action<float> CooldownCB, float duration)
  {
    StartCoolDown = CooldownCB;
    // InstantSpell acts as a percent chance against an int roll of 0..98: a value of 25 wins on 25
    // of 99 rolls, and 99 or more always wins.
    if(attributes.GetStat(StatType.InstantSpell).Value > UnityEngine.Random.Range(0, 99))
    {
      _newCooldown = 0;
    }
    else
    {
      // The stat shortens the cooldown: 5000 divides it by 1.5, so 5 becomes about 3.33.
      _newCooldown = _coolDown / (1 + (float)attributes.GetStat(StatType.SpellCooldown).Value/10000);
    }

    _newMaxStacks = _maxStacks;
    if(_stackBonus != StatType.None)
    {
      UpdateMaxStacks(attributes.GetStat(_stackBonus).Value);
    }

    _life = duration;
    if(_lifeBonus != StatType.None)
    {
      // Integer stat division truncates, so a bonus of 25 adds 2 seconds.
      _life += attributes.GetStat(_lifeBonus).Value/10;
    }

    bool canSpawn = _newMaxStacks > 0 && _stackCount < _newMaxStacks;
    if(OnSpellSpawned != null)
    {
      // Spawning is allowed when nothing is stacked, or when stacking is on and under the limit;
      // the count only rises while the event has listeners.
      if(_stackCount < 1 || canSpawn)
      {
        _stackCount++;
        OnSpellSpawned(user, transform.position, target, attributes);
      }
    }

    // A positive life starts the timer and reports its length. A zero life with a base cooldown
    // ends the spell at once and starts its cooldown, and a zero life without a cooldown leaves
    // the spell running.
    if(_life > 0)
    {
      _tDelayLife.StartDelay(_life);
      SpellLengthCB(_life);
    }
    else if(_coolDown > 0)
    {
      Dispose();
    }
  }

  private void OnStackBonusItem(int bonus, int id)
  {
    UpdateMaxStacks(bonus);
  }

  private void UpdateMaxStacks(int stackBonus)
  {
    _newMaxStacks = _maxStacks + stackBonus;
    if(OnSpellMaxStackUpdate != null)
    {
      OnSpellMaxStackUpdate();
    }
  }

  public void RefreshSpell()
  {
    // Only non-stacking spells raise the refresh event.
    if(_newMaxStacks == 0)
    {
      if(OnSpellRefresh != null)
      {
        OnSpellRefresh();
      }
    }
  }

  public void KillSpell()
  {
    // Acts only on a spell that is timed and running, or permanent.
    if(_tDelayLife.g_isRunning || IsPermanent)
    {
      _stackCount = 0;
      _tDelayLife.StopDelay();
      Dispose();
    }
  }

  private void Dispose()
  {
    if(OnSpellComplete != null)
    {
      OnSpellComplete();
    }
    if(OnCompleteCallback != null)
    {
      OnCompleteCallback();
      // Cleared after use, so a custom callback fires for one completion only.
      OnCompleteCallback = null;
    }
    if(StartCoolDown != null)
    {
      StartCoolDown(_newCooldown);
    }
    gameObject.SetActive(false);
  }
}
