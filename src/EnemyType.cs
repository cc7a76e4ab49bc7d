/// <summary>
/// Grouped by base enemies, main bosses, then alternate variants and ghosts. Adding members in the
/// middle renumbers the ones after them.
/// </summary>
public enum EnemyType {
    //Main Enemy Types
    Zombie,
    Dragon,
    Orc,
    Mummy,
    Wolf,
    SkeletonBig,
    SkeletonMed,
    SkeletonSmall,

    //Main boss types
    BossSkeleton,
    BossDragon,
    BossOrc,

    // Alternate Enemies
    Zombie_Fart,
    Dragon_2,
    Orc_Bomber,
    MummyShield,
    Orc_Shield,
    BossZombie,
    BossMummy,
    BossMummyZombies,

    Ghost,
    Ghost_Bomber,
    BossGhost

}
