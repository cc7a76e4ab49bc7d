using UnityEngine;

public class LayerSelector
{
    /// <summary>
    /// NameToLayer gives -1 for an unknown name. C# masks the shift count to 31, so a mask built
    /// from it is 1 &lt;&lt; 31.
    /// </summary>
    public static readonly int _lHitable = LayerMask.NameToLayer("HitableObject");
    public static readonly int _lDrop = LayerMask.NameToLayer("Drop");
    public static readonly int _lPlayer = LayerMask.NameToLayer("Player");
    public static readonly int _lBlocker = LayerMask.NameToLayer("Blocker");
    public static readonly int _lFloor = LayerMask.NameToLayer("Floor");
    public static readonly int _lEnemySearch = LayerMask.NameToLayer("EnemySearchTrigger");
    public static readonly int _lGUI = LayerMask.NameToLayer("GUI");
    /// <summary>
    /// LayerMask for The HitableObject layer
    /// </summary>
    public static readonly int _bulletLMHitable = (1 << _lHitable);
    /// <summary>
    /// LayerMask for The Floor layer
    /// </summary>
    public static readonly int _bulletLMFloor = (1 << _lFloor);
    /// <summary>
    /// LayerMask for The Player and Blocker layer
    /// </summary>
    public static readonly int _bulletLMFPlayer = (1 << _lPlayer | 1 << _lBlocker);
    /// <summary>
    /// LayerMask for The Floor and Blocker layer
    /// </summary>
    public static readonly int _LMFloorBlocker = (1 << _lFloor | 1 << _lBlocker);

}
