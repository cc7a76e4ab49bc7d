/// <summary>
/// Twenty-four message identifiers, from LOAD_LEVEL 0 to DAMAGE_ENEMIES 23; the blank lines only
/// group them visually, and since the values are implicit, inserting a name shifts every later
/// number.
/// </summary>
public enum Messages {
    LOAD_LEVEL,
    LEVEL_LOAD_START,
    LEVEL_FADE_COMPLETE,

    PLAYER_DEATH,

    ENEMY_WAVE_STARTED,

    MAGNET_ITEM_PICKED_UP,

    SHAKE_SCREEN,

    GAME_MESSAGE,

    SPELL_DESCRIPTION,
    SPELL_DESCRIPTION_PANEL,
    ITEMBAR_CREATED,
    ITEMBAR_TIMED,

    END_BOSS_CONTINUE,
    START_UI_COUNTDOWN,
    REROLL,

    UPDATE_ITEMBARS,

    ITEM_TIMED,

    CHEST_BOUGHT,
    ENEMY_KILLED,
    ENEMIES_ADDED,
    BOSS_SPAWNED,
    BOSS_KILLED,

    KILL_ENEMIES,
    DAMAGE_ENEMIES
}
