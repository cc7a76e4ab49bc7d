/// <summary>
/// Four item sort groups: Dragon 0, Fruit 1, RareFruit 2, Passive 3.
/// </summary>
public enum UIItemSort {
    Dragon,
    Fruit,
    RareFruit,
    Passive
}
