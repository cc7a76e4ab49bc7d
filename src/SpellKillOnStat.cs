/*
 * Ends its spell when a watched stat of the caster reaches an exact value through a change tagged
 * with _id. It listens to the caster's stats only from spawn until the spell completes or is
 * killed, and tells the spell's AttachableStatAdd not to subtract on kill.
 */
using UnityEngine;

public class SpellKillOnStat : MonoBehaviour
{
  [SerializeField]
  private Spell _spell;
  [SerializeField]
  private StatType _stat;
  [SerializeField]
  private int _killAmount;
  [SerializeField]
  private int _id;

  private bool _hasUser;
  private PlayerBehaviour _player;

  private void Awake()
  {
    _spell.OnSpellSpawned += OnSpellSpawn;
    // A spell that ends any other way stops watching its user too.
    _spell.OnSpellComplete += ClearUser;
    _spell.GetComponent<AttachableStatAdd>().SubtractOnKill = false;
  }

  private void OnDestroy()
  {
    _spell.OnSpellSpawned -= OnSpellSpawn;
    _spell.OnSpellComplete -= ClearUser;
    ClearUser();
  }

  private void OnSpellSpawn(PlayerBehaviour user, Vector3 startPos, Vector3 target, StatBonus attributes)
  {
    // Drops any earlier caster first, so a respawn leaves no listener on a previous player.
    ClearUser();
    _player = user;
    _player.g_totalAttributes.AddStatListener(_stat, OnPlayerStatChange);
    _hasUser = true;
  }

  private void OnPlayerStatChange(int amnt, int id)
  {
    // Both conditions are needed: the total must equal _killAmount and the change must carry the
    // matching id.
    if(_player.g_totalAttributes.GetStat(_stat).Value == _killAmount && id == _id)
    {
      ClearUser();
      _spell.KillSpell();
    }
  }

  private void ClearUser()
  {
    if(_hasUser)
    {
      _player.g_totalAttributes.RemoveStatListener(_stat, OnPlayerStatChange);
      _hasUser = false;
    }
  }
}
