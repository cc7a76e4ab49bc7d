/// <summary>
/// Nine common sound ids, with None as 0 and the default value.
/// </summary>
public enum SoundCommon {
    None,
    EnemyPopLight,
    EnemyLandLight,
    MenuButtonConfirm,
    MenuButtonCancel,
    EnemyLandHeavy,
    HeavyBoop,
    LightBoop,
    ItemLand
}
