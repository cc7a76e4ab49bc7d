/*
 * When the watched object drops loot and the player's chosen stat exceeds the minimum, hides the
 * spawn marker and releases a pooled drop from its position and rotation. The drop is thrown with
 * a randomly scaled copy of the loot velocity. Reset shows the marker again so the cycle can
 * repeat.
 */
using UnityEngine;

public class DropOnStatAndDispose : MonoBehaviour
{
    public StatType _stat;
    public int _minValue;
    public Drop _drop;
    public Transform _targetSpawn;
    public Hitable_Obj _obj;

    private Drop _dropHolder;
    private void Awake()
    {
        _obj.OnObjectReset += OnObjReset;
        _obj.OnObjectDropLoot += OnObjectDropLoot;
    }

    private void OnDestroy()
    {
        _obj.OnObjectReset -= OnObjReset;
        _obj.OnObjectDropLoot -= OnObjectDropLoot;
    }

    private void OnObjReset()
    {
        _targetSpawn.gameObject.SetActive(true);
    }

    private void OnObjectDropLoot(Vector2 vel)
    {
        // The comparison is strict, so a stat exactly equal to _minValue drops nothing.
        if(UserData.Instance.TotalAttributes.GetStat(_stat).Value > _minValue)
        {
            _targetSpawn.gameObject.SetActive(false);
            _dropHolder = GameObjectFactory.GetObjectInstance(_drop.gameObject, false).GetComponent<Drop>();

            _dropHolder.transform.rotation = _targetSpawn.rotation;
            // The X velocity is scaled by a random factor from 0.66 to 1.25, so a loot velocity x
            // of 4 becomes something between 2.64 and 5.
            _dropHolder.Release(_targetSpawn.position,
                new Vector2(vel.x * Random.Range(0.66f, 1.25f),
                vel.y * Random.Range(0.45f, 0.15f)), false);
        }
    }
}
