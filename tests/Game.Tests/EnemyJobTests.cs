/*
 * Tests enemies in two ways: whole-game runs in a separate process, read off the printed screens,
 * and in-process runs started with DeathJobTests.Start, where enemies and hand-built prefabs are
 * called directly. The in-process fact assembles an enemy from Scenes prefabs and a
 * HitableBehaviourManager whose states are made by State. It then walks that enemy through
 * movement, attack while charmed, and death.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Jobs J5 and J23 typed from the start, as a player would, read off `screen`; then enemies called directly in Game.
public class EnemyJobTests
{
    [Fact]
    public void TheZombieLandsAndHopsIntoTheIdlePlayer()
    {
        // The unanchored pattern accepts 0–8 and 10–18, so a player left at 20/20 (or at 19 or 9)
        // after 15 idle seconds fails.
        string output = Play.Run(Play.ToGame + "wait 15\nscreen");
        Assert.Matches("HealthLabel: 1?[0-8]/20", output);
    }

    [Fact]
    public void TheOrcChiefShowsItsNameAndHealthUntilItDiesAndItsOrcShocksThePlayer()
    {
        // 52 half-second screens cover 12.5 s to 38 s; the split leaves the text before the first
        // screen in s[0], so s[52] is the last screen.
        string[] s = Play.Run(Play.ToGame + "drag Shoot 0.75\npress Shoot\nwait 12\n" + string.Concat(Enumerable.Repeat("wait 0.5\nscreen\n", 52))).Split("scene: ");
        Assert.Contains(s, x => x.Contains("BossName: Orc Chief") && x.Contains("WaveCount: 3"));
        Assert.Contains(s, x => Regex.IsMatch(x, "BossHealthBar: 0\\.\\d"));
        // Its orc's bolts shock the player, whose status bar runs down.
        Assert.Contains(s, x => Regex.IsMatch(x, @"StatusElectric: 0\.\d"));
        // By the last screen the chief is dead: its banner is gone and the wave countdown shows.
        Assert.Contains("CountdownLabel: ", s[52]);
        Assert.DoesNotContain("BossName", s[52]);
    }

    [Fact]
    public void WarpedEnemiesFaceTheScreenAndBehavioursLetGoWhenSwitched()
    {
        DeathJobTests.Start(StartJobTests.NewGame + "wait 3");
        // Six warped zombies; each must face right if left of the camera's MinX, otherwise left.
        for (int i = 0; i < 6; i++)
        {
            Abstract_Enemy z = EnemyFactory.Instance.GetEnemy(EnemyType.Zombie);
            z.Warp();
            z.Reset();
            Assert.Equal(z.GetPos().x < GameCamera.Instance.MinX ? 1 : -1, z.DirX);
        }
        // An enemy built with no Default state: drifting (turning at the screen's edges as it grows), charging, bouncing when dead.
        GameObject drift = Scenes.Prefab("Drift"), charge = Scenes.Prefab("Charge"), bounce = Scenes.Prefab("Bounce"), p = Scenes.Prefab("Built", Scenes.Hitable);
        drift.Add<BE_MoveSideToSide>("_speedX", Scenes.Range(3f, 3f));
        drift.Get<BE_ChangeDirOffScreen>("_updateWithSizeChange", true);
        charge.Add<BE_ChangeDirTowardsPlayer>();
        bounce.Add<BE_DeathBounce>();
        p.Add<Rigidbody2D>("gravityScale", 0f);
        p.Add<Renderer>();
        p.Add<Abstract_Enemy>("_maxHealth", 20);
        // Movement_1 drifts, Attack_1 charges and Death bounces; no Default state is given.
        p.Add<HitableBehaviourManager>("_behaviours", new[] { State(HitableBehaviourState.Movement_1, drift), State(HitableBehaviourState.Attack_1, charge), State(HitableBehaviourState.Death, bounce) });
        Abstract_Enemy e = ((GameObject)Object.Instantiate(p)).GetComponent<Abstract_Enemy>();
        HitableBehaviourManager m = e.GetComponent<HitableBehaviourManager>();
        e.Reset();
        m.StartBehaviour(HitableBehaviourState.Movement_1);
        e.Charm(true);
        m.StartBehaviour(HitableBehaviourState.Attack_1); // charmed: to Default, which it lacks
        e.Charm(false);
        m.StartBehaviour(HitableBehaviourState.Death);
        // Placed 5 units past MaxX at size 1, then read before any Host.Step runs.
        e.DirX = 1;
        e.SetPos(new Vector2(GameCamera.Instance.MaxX + 5f, 3f));
        e.CurrentSize = 1f;
        Assert.Equal(1, e.DirX);
        // A force of (2, −4) followed by a landing; after one step the x velocity must equal 2 to
        // one decimal place.
        e.SetForce(new Vector2(2f, -4f));
        e.Land(HitFloorStatus.Landed);
        Host.Step();
        Assert.Equal(2f, e.RigidBody.velocity.x, 1);
        // A random size offset shows in the scale.
        GameObject t = Scenes.Prefab("Sized");
        t.Add<Rigidbody2D>();
        t.Add<Renderer>();
        t.Add<Hitable_Obj>("_sizeOffset", 0.5f);
        Hitable_Obj h = ((GameObject)Object.Instantiate(t)).GetComponent<Hitable_Obj>();
        // Compared to three decimal places, so the random size offset must be applied to the scale
        // exactly.
        Assert.Equal(h.CurrentSize, h.transform.localScale.x, 3);
    }

    /// <summary>
    /// Wraps the holder's HitableBehaviourHolder as the single behaviour for that state.
    /// </summary>
    static HitableBehaviourContainer State(HitableBehaviourState state, GameObject holder)
    {
        return Scenes.New<HitableBehaviourContainer>("_state", state, "_pBehaviours", new[] { holder.GetComponent<HitableBehaviourHolder>() });
    }
}
