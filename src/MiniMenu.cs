/// <summary>
/// Seven mini menu identifiers, from SkillMenu 0 to StatsMenu 6 by order.
/// </summary>
public enum MiniMenu {
    SkillMenu,
    DragonMenu,
    OptionsMenu,
    PlayerNameMenu,
    LeaderboardMenu,
    LeaderboardSelectMenu,
    StatsMenu
}
