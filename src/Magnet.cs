/*
 * Pulls nearby drops of one pickup type toward this object. A drop that enters the trigger is
 * claimed through its Pulled flag, so only one magnet takes it. Its velocity is then pushed toward
 * the magnet each frame until it is disposed or the magnet is disabled. The size is set at attach
 * time from an upgrade stat.
 */
using UnityEngine;

[RequireComponent(typeof(AttachableSpell))]
public class Magnet : MonoBehaviour
{
  [SerializeField]
  private StatType _upgradeType;
  [SerializeField]
  private float _startSize = 10;
  [SerializeField]
  private PickUpType _pickupType = PickUpType.Coin;
  [SerializeField]
  private int _attractSpeed = 10;
  [SerializeField]
  private float _sizeIncreasePerLvl = .5f;

  private Vector3 _initScale;
  private BetterList<Drop> _coinList = new BetterList<Drop>();
  private Transform _follow;
  protected Transform transform;

  private void Awake()
  {
    transform = base.transform;
    _initScale = transform.localScale;
    GetComponent<AttachableSpell>().OnSpellAttached += OnAttached;
  }

  private void OnDisable()
  {
    // Pulled drops lose the pull once the magnet goes away and can be pulled again.
    for(int i = 0; i < _coinList.size; i++)
    {
      _coinList[i].OnDropDisposed -= OnCoinDisposed;
      _coinList[i].Pulled = false;
    }
    _coinList.Release();
  }

  private void OnDestroy()
  {
    GetComponent<AttachableSpell>().OnSpellAttached -= OnAttached;
  }

  private void OnAttached(Hitable_Obj target, Spell spell, StatBonus bonus)
  {
    // With an upgrade stat of 4, 0.5 per level and a start of 10, the scale is 12 times the
    // initial scale.
    float size = bonus.GetStat(_upgradeType).Value * _sizeIncreasePerLvl + _startSize;
    transform.localScale = _initScale * size;
  }

  private void Update()
  {
    for(int i = 0; i < _coinList.size; i++)
    {
      // Adds to velocity rather than moving the drop, so a drop speeds up for as long as it stays
      // in the list.
      _coinList[i].Velocity += (Vector2)(transform.position - _coinList[i].transform.position).normalized * _attractSpeed * GameDelta.g_playerDTime;
    }
  }

  private void OnTriggerEnter2D(Collider2D other)
  {
    Drop d = other.gameObject.GetComponent<Drop>();
    if(d != null && d._pickUpType == _pickupType && d.Pulled == false)
    {
      // Disposal removes the drop from the list, so Update never touches a dead drop.
      d.OnDropDisposed += OnCoinDisposed;
      d.Pulled = true;
      _coinList.Add(d);
    }
  }

  private void OnCoinDisposed(Drop d)
  {
    d.OnDropDisposed -= OnCoinDisposed;
    _coinList.Remove(d);
  }
}
