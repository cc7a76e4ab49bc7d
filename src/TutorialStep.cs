/// <summary>
/// Tutorial steps whose name suffixes match their values, with Complete as 6.
/// </summary>
public enum TutorialStep {
    None,
    Start_1,
    FirstDragon_2,
    Tut_Pause_3,
    Tut_Shoot_4,
    Tut_Spell_5,
    Complete
}
