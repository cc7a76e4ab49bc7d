/// <summary>
/// Six load stages in declared order, from FadeOut 0 to Complete 5.
/// </summary>
public enum LoadStatus {
    FadeOut,
    StartLevelLoad,
    LevelLoad,
    StartFadeIn,
    FadeIn,
    Complete
}
