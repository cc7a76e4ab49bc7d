/// <summary>
/// Drop table choices for enemies and chests.
/// </summary>
public enum DropType {
    None, // No drops
    DragonEggs, // Only dragons
    Uncommon, // More dragons
    Items, // Random items
    Common, // More Items
    Rare, // Only Rare Items
    EnemyAlt,
    EnemySecondaryAlt,
    All,
    VeryRare
}
