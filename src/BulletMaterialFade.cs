/*
 * Drives a bullet's shader alpha, and optionally its scale, from the bullet's life fraction,
 * starting each spawn invisible. Alpha ramps up over the first 20% of life and back down over the
 * rest, while the scale eases out from zero toward twice the bullet radius times the initial
 * scale.
 */
using UnityEngine;

public class BulletMaterialFade : MonoBehaviour
{
  public Renderer _rend;
  public Bullet _bullet;
  public bool _scaleSize = true;
  private float _fadeInPercent = .2f;

  private float _startAlpha;
  private Vector3 _initScale;
  private Vector3 _targetScale;
  private float _fadeInVal;
  private float _fadeOutVal;

  private void Awake()
  {
    _startAlpha = _rend.material.GetFloat("_Alpha");
    _rend.material.SetFloat("_Alpha", 0);
    _bullet.OnBulletSpawned += OnBulletSpawned;
    _initScale = transform.localScale;
    // Reciprocals map each phase onto 0..1: with 0.2 they are 5 and 1.25, so a life of 0.1 gives
    // 0.5 and a life of 0.6 gives 1 - 0.4 * 1.25 = 0.5.
    _fadeInVal = 1/_fadeInPercent;
    _fadeOutVal = 1/(1-_fadeInPercent);
    enabled = false;
  }

  private void OnDestroy()
  {
    _bullet.OnBulletSpawned -= OnBulletSpawned;
  }

  private void OnBulletSpawned()
  {
    enabled = true;
    _rend.material.SetFloat("_Alpha", 0);
    transform.localScale = Vector3.zero;
    _targetScale = _initScale * _bullet.g_bulletRadius * 2;
    // Without scaling, the bullet jumps straight to full size.
    if(!_scaleSize)
    {
      transform.localScale = _targetScale;
    }
  }

  private void Update()
  {
    float life = _bullet.g_lifePercent;
    float scale = 0;
    if(life < _fadeInPercent)
    {
      scale = life * _fadeInVal;
    }
    else
    {
      scale = 1 - (life - _fadeInPercent) * _fadeOutVal;
    }
    if(_scaleSize)
    {
      transform.localScale = Vector3.Lerp(Vector3.zero, _targetScale, 
        EaseFunctions.EaseQuad(_bullet.g_lifePercent, 1, EaseType.EaseOut)
      );
    }
    _rend.material.SetFloat("_Alpha", scale * _startAlpha);
  }
}
