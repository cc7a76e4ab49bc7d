/*
 * Sometimes turns an enemy golden when it resets, once the wave number is high enough. A golden
 * enemy gets a special material and a VFX that follows it. It dies when it turns around after
 * appearing once, and it drops one random item from _drops a single time. The component stays
 * disabled except while golden, so LateUpdate runs only with a VFX assigned.
 */
using System;
using UnityEngine;

using Random = UnityEngine.Random;

public class GoldenEnemy : MonoBehaviour
{
    public static event Action OnGoldenEnemyKilled;
    
    private const int MINIMUM_WAVE_APPEARANCE = 3;

    /// <summary>
    /// Scaled by the enemy's width in LateUpdate, this lowers the VFX's z by that width.
    /// </summary>
    private readonly Vector3 OFFSET = new Vector3(0, 0, -1);

    private static Drop _dropHolder;

    public float _goldenChance = 0.005f;

    public Abstract_Enemy _enemy;
    public Renderer _renderer;
    public Material _matGolden;
    public Drop[] _drops;
    public VFX _vfxObject;

    private VFX _vfx;
    private Transform _vfxTransform;
    private Material _matInit;

    private bool _canDrop;

    private void Awake()
    {
        _matInit = _renderer.material;

        _enemy.OnObjectReset += OnObjectReset;
        _enemy.OnObjectDropLoot += OnObjectDropLoot;
        _enemy.OnObjectDisabled += OnObjDisabled;
        _enemy.OnObjectDirXChange += OnObjDirChange;

        enabled = false;
    }

    private void OnDestroy()
    {
        _enemy.OnObjectReset -= OnObjectReset;
        _enemy.OnObjectDropLoot -= OnObjectDropLoot;
        _enemy.OnObjectDisabled -= OnObjDisabled;
        _enemy.OnObjectDirXChange -= OnObjDirChange;
    }

    private void OnObjectReset()
    {
        // Below the minimum wave a pooled golden enemy is only turned back to normal.
        bool canAppear = EnemyManager.WaveNum >= MINIMUM_WAVE_APPEARANCE;
        if (canAppear || _enemy.IsGolden)
        {
            _canDrop = true;
            // The chance is _goldenChance times the stat's ValuePercent. For example, 0.005 × 2 =
            // 0.01.
            bool isGolden = canAppear && Random.value < _goldenChance * UserData.Instance.TotalAttributes.GetStat(StatType.GoldenEnemyChance).ValuePercent;

            //VFX
            if (isGolden)
            {
                _vfx = GameObjectFactory.GetObjectInstance(_vfxObject.gameObject, true).GetComponent<VFX>();

                _vfx.Scale(_enemy.CurrentSize);
                _vfx.Play();

                _vfxTransform = _vfx.transform;
            }

            enabled = isGolden;

            //Material
            if (isGolden != _enemy.IsGolden)
            {
                _enemy.IsGolden = isGolden;

                if (_enemy.IsGolden)
                {
                    _renderer.material = _matGolden;
                }
                else
                {
                    _renderer.material = _matInit;
                }

                _enemy.GetComponent<HitableObjHitVFX>().MaterialWasUpdated();
            }
        }
    }

    private void LateUpdate()
    {
        _vfxTransform.position = _enemy.ObjectCenter + OFFSET * _enemy.ObjWidth;
    }

    private void OnObjDisabled(Hitable_Obj obj)
    {
        if (_enemy.IsGolden && _vfx != null)
        {
            _vfx.StopEmission();
            enabled = false;
        }
    }

    private void OnObjDirChange(int dir)
    {
        // A golden enemy that has appeared once is killed as soon as its x direction changes.
        if (_enemy.IsGolden && _enemy.HasAppearedOnce)
        {
            _enemy.Kill(true);
        }
    }

    private void OnObjectDropLoot(Vector2 vel)
    {
        if (_enemy.IsGolden && _canDrop)
        {
            if (OnGoldenEnemyKilled != null) OnGoldenEnemyKilled();
            // Clearing the flag keeps a second loot event in the same life from dropping again.
            _canDrop = false;
            _dropHolder =
                GameObjectFactory.GetObjectInstance(_drops[Random.Range(0, _drops.Length)].gameObject, false)
                    .GetComponent<Drop>();
            _dropHolder.Release(_enemy.ObjectCenter,
                new Vector2(vel.x * Random.Range(0.66f, 1.25f), vel.y * Random.Range(0.45f, 0.15f)), false);
        }
    }
}
