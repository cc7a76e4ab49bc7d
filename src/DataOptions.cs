/// <summary>
/// Names twelve data option keys, numbered 0 to 11 by declaration order.
/// </summary>
public enum DataOptions {
    BestDragon,
    StartingDragon,
    SkillPoints,
    Exp,
    Level,
    ControlShootRelative,
    Music,
    SFX,
    Tutorial,
    RewardType,
    Reward,
    RewardEarned
}
