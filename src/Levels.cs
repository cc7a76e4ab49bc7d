/// <summary>
/// Six level identifiers numbered 0 to 5, with Menu first and Game_Workscene last.
/// </summary>
public enum Levels {
    Menu,
    Game,
    Tutorial_1,
    Tutorial_2,
    ItemsMenu,
    Game_Workscene
}
