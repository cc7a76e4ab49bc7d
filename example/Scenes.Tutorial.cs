// The tutorial levels: Tutorial_1 (a wisp drops the first dragon's egg; pause and continue) and Tutorial_2 (shoot the targets, blast
// the big one with the spell, and walk on through the battle zones), with a message for each step.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    // The factory's tutorial enemy (the battle zones' spawners); the levels' own targets sit in the scenes.
    private const EnemyType TutorialWisp = EnemyType.Dragon_2;

    static partial void AddTutorialEnemies(List<EnemyFactory.EType> enemies)
    {
        GameObject drift = Prefab("TutWispDrift");
        drift.Add<BE_MoveSideToSide>("_speedX", Range(2.5f, 3.5f));
        enemies.Add(EType(TutorialWisp, TutEnemy(Prefab("TutWisp", Hitable), 5f, 20, TutState(HitableBehaviourState.Default, drift)), 2));
    }

    /// <summary>
    /// Start_1 to Tut_Pause_3: a wisp flies in, turns past the player and drops the first dragon's egg; picking it up
    /// asks for a pause (while paused, a hint to continue shows), and continuing loads Tutorial_2.
    /// </summary>
    static partial void BuildTutorial1(Level level)
    {
        GameObject ui = TutorialLevel(TutorialStep.Start_1);
        TutMessage(ui, "TutMove", TutorialStep.Start_1, "Move with < and > and catch the egg the wisp drops", 0.5f, false);
        TutMessage(ui, "TutPause", TutorialStep.FirstDragon_2, "A dragon! Press II to pause, then Continue", 0.5f, true);
        TutMessage(ui, "TutPaused", TutorialStep.Tut_Pause_3, "Well done! Now let's shoot", 0f, false);
        GameObject hint = Label(ui, "TutContinue", "Now press Continue").gameObject;
        Obj("TutPauseHint", ui).Add<EnableOnPause>("_objs", new[] { hint });
        Obj("TutUnpause", ui).Add<TutorialStepOnUnpause>("_reqStep", TutorialStep.FirstDragon_2, "_nextStep", TutorialStep.Tut_Pause_3);

        GameObject egg = Prefab("DragonEgg", DropLayer);
        egg.Add<CircleCollider2D>("radius", 0.4f, "isTrigger", true);
        Drop drop = egg.Add<Drop>("_pickUpType", PickUpType.None, "_lifeTime", -1f);
        egg.Add<TutorialDrop>("_drop", drop, "_step", TutorialStep.FirstDragon_2);
        // It turns once it has passed the player by 3, drops the egg there and flies away.
        GameObject carry = Prefab("EggCarry");
        carry.Add<_TutBE_MoveSideToSide_NoCheck>("_speedX", Range(4f, 4f));
        carry.Add<BE_ChangeDirTowardsPlayer>("_minDistanceForTurn", 3f);
        carry.Add<_TutBe_DropOnDirxChange>("_drop", drop, "_audio", Sfxs("EggPop"), "_dirChanges", 1);
        GameObject away = Prefab("EggCarrierAway");
        away.Add<_TutBE_MoveSideToSide_NoCheck>("_speedX", Range(4f, 4f));
        Abstract_Enemy carrier = TutEnemy(Obj("EggCarrier", null, 0f, 0f, Hitable), 5f, 1000,
            TutState(HitableBehaviourState.Default, carry), TutState(HitableBehaviourState.Movement_1, away));
        carrier.gameObject.Add<TutorialWarpOnStart>("_obj", carrier);
    }

    /// <summary>
    /// Tut_Shoot_4 to Complete: three targets on the up-right aim (the first brings the other two), then the spell target;
    /// the first kill clears the first battle zone and the view follows the player to the next one, far enough on that the
    /// ground moves a tile ahead.
    /// </summary>
    static partial void BuildTutorial2(Level level)
    {
        GameObject ui = TutorialLevel(TutorialStep.Tut_Shoot_4);
        TutMessage(ui, "TutShoot", TutorialStep.Tut_Shoot_4, "Slide to aim, hold Shoot to fire", 0.5f, false);
        TutMessage(ui, "TutSpell", TutorialStep.Tut_Spell_5, "Press Charge to blast the big one", 0.5f, false);
        TutMessage(ui, "TutDone", TutorialStep.Complete, "Tutorial complete!", 0f, false);
        GameObject arrow = Obj("SpellArrow", ui);
        Anim(arrow, "Point", 0.25f);
        arrow.Add<AnimationOnPlayerDeath>("_playOnTutorialStep", TutorialStep.Tut_Spell_5, "_playOnDeath", false);

        Abstract_Enemy b = TutTarget("TargetB", 4.5f, 7.1f, 20);
        Abstract_Enemy c = TutTarget("TargetC", 6f, 8.7f, 20);
        Abstract_Enemy a = TutTarget("TargetA", 3f, 5.5f, 20, b, c);
        Abstract_Enemy big = TutTarget("TargetBig", 5f, 7.6f, 50);
        big.transform.localScale = new Vector3(2f, 2f, 1f);
        Obj("TutShoot").Add<Tutorial_Shoot>("_initTarget", a, "_shootEnemies", new Hitable_Obj[] { a, b, c },
            "_initSpellTarget", new Hitable_Obj[] { big }, "_spellEnemies", new Hitable_Obj[] { big }, "_initSpellDelay", 3f);

        // The view moves a rig at the origin that holds the camera, so the camera keeps its height.
        GameObject rig = Obj("CameraRig");
        level.Camera.transform.parent = rig.transform;
        rig.Add<PlayerView>();
        BattleZone next = TutZone("ZoneWalkOn", 24f, false, null, Spawn(TutorialWisp, 1, 0f, 0.5f));
        Label(next.gameObject, "WalkOn", "Walk on >>");
        TutZone("ZoneStart", 0f, true, next);
    }

    /// <summary>
    /// The step machine at its first step, and the root for the messages.
    /// </summary>
    private static GameObject TutorialLevel(TutorialStep first)
    {
        Obj("Tutorial").Add<Tutorial_Game>("_step", first);
        return Obj("TutorialUI", null, 0, 0, Gui);
    }

    /// <summary>
    /// A message that pops up a while after its step arrives and drops away at the next one.
    /// </summary>
    private static void TutMessage(GameObject ui, string name, TutorialStep step, string text, float delay, bool hideOnPause)
    {
        GameObject go = Obj(name, ui);
        go.Add<UILabel>("text", text);
        go.Add<TutorialMessagePopup>("_showOnDevice", TutorialMessagePopup.ShowOnDevice.Mobile, "_step", step, "_showDelay", delay,
            "_hideOnPause", hideOnPause, "_anim", Anim(go, "Pop", 0.25f));
    }

    private static HitableBehaviourContainer TutState(HitableBehaviourState state, GameObject holder)
    {
        return New<HitableBehaviourContainer>("_state", state, "_pBehaviours", new[] { holder.GetComponent<HitableBehaviourHolder>() });
    }

    /// <summary>
    /// A harmless flying enemy: a scene object or a prefab, with a behaviour container per holder.
    /// </summary>
    private static Abstract_Enemy TutEnemy(GameObject e, float startHeight, int health, params HitableBehaviourContainer[] states)
    {
        e.Add<Rigidbody2D>("gravityScale", 0f);
        e.Add<CircleCollider2D>("radius", 0.75f, "isTrigger", true);
        e.Add<Renderer>();
        Abstract_Enemy enemy = e.Add<Abstract_Enemy>("_maxHealth", health, "_deathTimer", 0.5f, "_startHeight", startHeight, "_warpDistance", 2f,
            "_warpOffset", 0f, "_damage", 0, "_expAmount", 5);
        e.Add<HitableObjDamagePopup>();
        if (states.Length > 0) e.Add<HitableBehaviourManager>("_behaviours", states);
        return enemy;
    }

    /// <summary>
    /// A still target of Tutorial_Shoot that slides in from the right to (x, y), and brings others when killed.
    /// </summary>
    private static Abstract_Enemy TutTarget(string name, float x, float y, int health, params Hitable_Obj[] brings)
    {
        Abstract_Enemy t = TutEnemy(Obj(name, null, x + 6f, y, Hitable), y, health);
        t.gameObject.Add<TutorialActivateOnDispose>("_posOffsetRelativeToCam", new Vector2(-6f, 0f), "_targets", brings,
            "_disableOnDispose", new Hitable_Obj[0], "_needsCamOffset", false);
        return t;
    }

    /// <summary>
    /// A battle zone at the player's height, clear of the ground and the drops lying on it: entering it locks the view
    /// and starts its spawners.
    /// </summary>
    private static BattleZone TutZone(string name, float x, bool first, BattleZone next, params EnemySpawner[] spawners)
    {
        GameObject z = Obj(name, null, x, 1.75f);
        z.Add<Rigidbody2D>("isKinematic", true, "gravityScale", 0f);
        z.Add<BoxCollider2D>("size", new Vector2(2f, 1.5f), "isTrigger", true);
        return z.Add<BattleZone>("_isFirstZone", first, "_nextBattleZone", next, "_spawners", spawners);
    }
}
