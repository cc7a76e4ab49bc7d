/*
 * Spawns _vfx at this object's position plus _offset whenever the player spell creates a spell
 * whose CoolDown is zero or less.
 */
using UnityEngine;

public class VFXOnInstantSpell : MonoBehaviour
{
    [SerializeField]
    private PlayerSpell _playerSpell;
    [SerializeField]
    private VFX _vfx;
    [SerializeField]
    private Vector3 _offset;


    private void Awake()
    {
        _playerSpell.OnSpellCreated += OnSpellCreated;
    }

    private void OnDestroy()
    {
        _playerSpell.OnSpellCreated -= OnSpellCreated;
    }

    private void OnSpellCreated(Spell spell, StatBonus stats)
    {
        if (spell.CoolDown <= 0)
        {
            ParticleFactory.CreateParticle(_vfx, transform.position + _offset);
        }
    }

}
