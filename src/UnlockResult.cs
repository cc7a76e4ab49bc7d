/// <summary>
/// Names for CheckItemUnlocked results. A first unlock is New: Drop_Spell stores New at the first
/// pickup, and DropDisplay turns it into Unlocked once the item is seen.
/// </summary>
public static class UnlockResult
{
    public const ItemUnlockedStatus First = ItemUnlockedStatus.New;
}
