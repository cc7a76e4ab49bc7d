/*
 * Keeps per-familiar statistics and unlock flags for the familiars configured on this component.
 * Init must run before any other member: it sizes the stat table as [stat type][familiar] and the
 * unlock array. On its first call in the process it also fills the static colour list that every
 * instance shares. Reset zeroes both without reallocating. Setters ignore out-of-range familiar
 * indexes, and getters return 0 or false for them.
 */
using UnityEngine;

public class FamiliarHolder : MonoBehaviour
{
    public PlayerFamiliar[] Familiars
    { get { return _familiars; } }
    [SerializeField]
    private PlayerFamiliar[] _familiars;

    private int[][] _stats;
    private bool[] _unlockedDragons;

    private static Color[] _dragonColors;
    public static Color GetDragonColor(int dragon)
    { return _dragonColors[dragon]; }

    public void Init()
    {
        // The colours are static and computed once, so later Init calls on other holders reuse the
        // first holder's colours.
        if (_dragonColors == null)
        {
            _dragonColors = new Color[_familiars.Length];
            for (int i = 0; i < _dragonColors.Length; i++)
            { _dragonColors[i] = Color.Lerp(_familiars[i].Spell.Spell.UIDisplay.Col, Color.black, 0.33f); }
        }

        _stats = new int[GameStats.NUM_STATS][];
        for (int i = 0; i < _stats.Length; i++)
        { _stats[i] = new int[_familiars.Length]; }

        _unlockedDragons = new bool[_familiars.Length];
    }

    public void Reset()
    {
        for (int i = 0; i < _stats.Length; i++)
        {
            for (int j = 0; j < _stats[i].Length; j++)
            { _stats[i][j] = 0; }
        }

        for (int i = 0; i < _familiars.Length; i++)
            _unlockedDragons[i] = false;
    }

    public void AddStat(GameStatType dragonStat, int dragonNum, int stat)
    { SetStat(dragonStat, dragonNum, stat + _stats[(int)dragonStat][dragonNum]); }
    public void SetStat (GameStatType dragonStat, int dragonNum, int stat)
    {
        if (dragonNum >= 0 && dragonNum < _familiars.Length)
            _stats[(int)dragonStat][dragonNum] = stat;
    }
    public int GetStat(GameStatType dragonStat, int dragonNum)
    {
        if (dragonNum >= 0 && dragonNum < _familiars.Length)
            return _stats[(int)dragonStat][dragonNum];

        return 0;
    }
    public void SetDragonUnlocked(int dragonNum, bool unlocked)
    {
        if (dragonNum >= 0 && dragonNum < _unlockedDragons.Length)
            _unlockedDragons[dragonNum] = unlocked;
    }
    public bool CheckDragonUnlocked(int dragonNum)
    {
        if (dragonNum >= 0 && dragonNum < _unlockedDragons.Length)
            return _unlockedDragons[dragonNum];

        return false;
    }
}
