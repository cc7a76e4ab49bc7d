/*
 * Each time it is enabled, picks a random horizontal and vertical velocity, then moves the
 * transform by it every frame while adding _velocityAdd and damping each axis.
 */
using UnityEngine;

public class VelocitySpringOnEnable : MonoBehaviour 
{
	public Vector3 _velocityAdd;
    public Vector2 _dampen = Vector2.one;
	public Vector2 _minMaxHorizontal;
	public Vector2 _minMaxVectical;

	private Vector3 _velocity;
    private Transform transform;

	private void Awake()
    {
        transform = base.transform;
    }

    private void OnEnable()
    {
        _velocity.x = Random.Range(_minMaxHorizontal.x, _minMaxHorizontal.y);
        _velocity.y = Random.Range(_minMaxVectical.x, _minMaxVectical.y);
    }

    private void Update()
    {
        transform.position += _velocity * GameDelta.g_playerDTime;
        _velocity += _velocityAdd;
        // The damping applies per frame, not per second: with _dampen.x at 0.9, an x velocity of
        // 10 becomes 9 on the next frame.
        _velocity.x *= _dampen.x;
        _velocity.y *= _dampen.y;
    }
}
