/*
 * Spawns player spells from pooled prefabs. If an active instance of the prefab already exists,
 * the first one is refreshed and spawned again instead of a new copy being taken. Both create
 * methods set the spawn position before calling the spell's spawn method; the custom-life variant
 * also passes a duration. CheckSpellMaxStacks asks that active instance and returns false when
 * there is none.
 */
using UnityEngine;
using System;

public static class PlayerSpellFactory
{
    #region Helpers

    public static Spell CreateSpell(PlayerBehaviour user, Spell spellType, Vector3 spawnpos, Vector3 target, StatBonus attributes, Action<float> SpellLengthCB, Action<float> CooldownCB)
    {
        Spell spell = GetSpell(spellType);

        spell.transform.position = spawnpos;

        spell.Spawn(user, target, attributes, SpellLengthCB, CooldownCB);

        return spell;
    }

    public static Spell CreateSpellCustomLife(PlayerBehaviour user, Spell spellType, Vector3 spawnpos, Vector3 target, StatBonus attributes, Action<float> SpellLengthCB, Action<float> CooldownCB, float life)
    {
        Spell spell = GetSpell(spellType);

        spell.transform.position = spawnpos;

        spell.SpawnCustomDuration(user, target, attributes, SpellLengthCB, CooldownCB, life);

        return spell;
    }

    public static bool CheckSpellMaxStacks(Spell spell)
    {
        GameObject obj = GameObjectFactory.GetActiveObjectInstance(spell.gameObject);
        if (obj != null)
        { return obj.GetComponent<Spell>().HasMaxStacks; }

        return false;
    }

    private static Spell GetSpell(Spell spell)
    {
        GameObject obj = GameObjectFactory.GetActiveObjectInstance(spell.gameObject);
        // With no active instance, a persistent copy comes from the pool. An existing instance is
        // refreshed before it is spawned again.
        if (obj == null)
        { obj = GameObjectFactory.GetObjectInstance(spell.gameObject, true); }
        else
        { obj.GetComponent<Spell>().RefreshSpell(); }

        return obj.GetComponent<Spell>();
    }
    #endregion
}
