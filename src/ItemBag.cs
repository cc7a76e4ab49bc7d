/*
 * Makes a bag fall to a resting height and, on a repeating timer, fling drops from a spawn point,
 * raising OnItemGiven and playing a sound for each one. Awake picks the mode once: if a sample of
 * _itemsToDrop is negative, TickAll releases every fruit drop from DropFactory in order; otherwise
 * Tick releases _itemCount random drops, a count rolled again on each enable. Once the drops run
 * out, the bag deactivates itself, after _disappearDelay when that is positive.
 */
using UnityEngine;
using System;
using CustomMidevik;

public class ItemBag : MonoBehaviour
{
  public event Action OnItemGiven;
  private const float CAN_COLLECT_DELAY = 1f;
  private const float ACCELERATION = .2f;
  private const float FALL_SPEED = 2f;

  [SerializeField]
  private int _coinMin = 50;
  [SerializeField]
  private int _coinMax = 250;
  [SerializeField]
  private float _dropChance = .33f;
  [SerializeField]
  private float _frequency = 1;
  [SerializeField]
  private DropType _startingDropType = DropType.Uncommon;
  [SerializeField]
  private MinMaxFloatValue _launchLength;
  [SerializeField]
  private MinMaxFloatValue _launchHeight;
  [SerializeField]
  private float _initExtraDelay;
  [SerializeField]
  private float _disappearDelay;
  [SerializeField]
  private bool _canDropLowerTier;
  [SerializeField]
  private MinMaxIntValue _itemsToDrop;
  [SerializeField]
  private Transform _spawnPoint;
  [SerializeField]
  private AudioClipMidevik _audioGive;

  private TimeDelayPlayer _td;
  private TimeDelayPlayer _tdDisappear;
  private int _dropCount;
  private int _itemCount;
  private Transform transform;
  private float _acceleration = 1;

  private void Awake()
  {
    transform = base.transform;
    if(_itemsToDrop.RandomValue < 0)
    {
      _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TickAll, gameObject);
    }
    else
    {
      _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(Tick, gameObject);
    }
    if(_disappearDelay > 0)
    {
      _tdDisappear = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => {
        gameObject.SetActive(false);
      }, gameObject);
    }
  }

  private void OnEnable()
  {
    // Zeroing the acceleration on each enable starts every fall slowly.
    _acceleration = 0;
    _dropCount = 0;
    _itemCount = _itemsToDrop.RandomValue;
    // Only the first drop waits the extra delay; later ticks use _frequency alone.
    _td.StartDelay(_frequency + _initExtraDelay);
  }

  private void Update()
  {
    float y = transform.position.y;
    // Above 0.5 the acceleration grows by 0.2 per frame and y falls by 2 times that times delta;
    // on the third frame, at a delta of 0.02, that is 2 * 0.6 * 0.02 = 0.024. Overshoot is clamped
    // to 0.5.
    if(y > 0.5f)
    {
      _acceleration += ACCELERATION;
      y -= FALL_SPEED * _acceleration * GameDelta.g_playerDTime;
      if(y < .5f)
      {
        y = .5f;
      }
    }
    transform.position = new Vector3(transform.position.x, y, transform.position.z);
  }

  private void TickAll()
  {
    // This mode ignores _itemCount and stops after the last fruit drop.
    if(_dropCount < DropFactory.Instance.FruitDrops.Length)
    {
      Drop d = GameObjectFactory.GetObjectInstance(DropFactory.Instance.FruitDrops[_dropCount].gameObject, false).GetComponent<Drop>();
      d.Release(_spawnPoint.position, new Vector2(_launchLength.RandomValue, _launchHeight.RandomValue), true);
      if(OnItemGiven != null)
      {
        OnItemGiven();
      }
      SoundManager.Instance.PlaySound(_audioGive);
      _dropCount++;
      _td.StartDelay(_frequency);
    }
    else if(_disappearDelay > 0)
    {
      _tdDisappear.StartDelay(_disappearDelay);
    }
    else
    {
      gameObject.SetActive(false);
    }
  }

  private void Tick()
  {
    if(_dropCount < _itemCount)
    {
      bool dropComplete = false;
      DropType type = _startingDropType;
      // Tries the current tier and, when none is available, steps down Rare, Uncommon, Items,
      // Common; Common and None fall through to coins. The loop always ends, because every path
      // either releases a drop or reaches the coin branch.
      do
      {
        BetterList<Drop> dropList = DropFactory.Instance.GetDrops(type, _dropChance, 1, 0, false);
        if(type != DropType.None && dropList.size > 0)
        {
          dropList[0].Release(_spawnPoint.position, new Vector2(_launchLength.RandomValue, _launchHeight.RandomValue), true);
          dropComplete = true;
        }
        else
        {
          if(_canDropLowerTier == false)
          {
            // Without lower tiers, one failed try goes straight to coins.
            type = DropType.None;
          }
          switch(type)
          {
            case DropType.Rare:
              type = DropType.Uncommon;
              break;
            case DropType.Uncommon:
              type = DropType.Items;
              break;
            case DropType.Items:
              type = DropType.Common;
              break;
            default:
              // The int Range excludes its upper bound, so the +1 lets _coinMax itself be rolled.
              int coins = UnityEngine.Random.Range(_coinMin, _coinMax + 1);
              if(coins > 0)
              {
                // Coins get the launch ranges as min/max pairs rather than one sampled vector.
                DropFactory.Instance.DropCoins(coins, _spawnPoint.position,
                  new Vector2(_launchLength.Min, _launchLength.Max),
                  new Vector2(_launchHeight.Min, _launchHeight.Max),
                  true, StatType.None
                );
              }
              dropComplete = true;
              break;
          }
        }
      }
      while(dropComplete == false);
      SoundManager.Instance.PlaySound(_audioGive);
      if(OnItemGiven != null)
      {
        OnItemGiven();
      }

      _dropCount++;
      _td.StartDelay(_frequency);
    }
    else if(_disappearDelay > 0)
    {
      _tdDisappear.StartDelay(_disappearDelay);
    }
    else
    {
      gameObject.SetActive(false);
    }
  }
}
