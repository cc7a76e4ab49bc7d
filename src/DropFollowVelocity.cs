/*
 * Spins a drop while it moves. On release it takes the drop's velocity as its spin; on each bounce
 * it spins around the world Z axis against the horizontal velocity. It stops once the drop is
 * almost still.
 */
using UnityEngine;

public class DropFollowVelocity : MonoBehaviour 
{
    [SerializeField]
    private Drop _d;

    private const float START_SPIN_FORCE = 500f;
    private const float VELOCITY_AMPLIFY = 100f;

    private Transform transform;
    private Vector3 _v;

    void Awake()
    {
        _d.OnDropBounce += OnDropBounce;
        _d.OnDropReleased += OnDropReleased;
        transform = base.transform;
        enabled = false;
    }

    void OnDestroy()
    {
        _d.OnDropBounce -= OnDropBounce;
        _d.OnDropReleased -= OnDropReleased;
    }

    void OnDropReleased()
    {
        enabled = true;
        _v = _d.Velocity;
    }

    void OnDropBounce(Vector2 velocity)
    {
        // Example: a horizontal velocity of 0.5 gives a Z spin of -50 degrees per second, and -0.5
        // gives +50.
        _v = new Vector3(0f, 0f, -_d.Velocity.x * VELOCITY_AMPLIFY);
        // A squared speed under 0.02 is a speed under about 0.14.
        if (_d.Velocity.sqrMagnitude < 0.02f)
        {
            enabled = false;
        }
    }

    void Update()
    {
        transform.Rotate(_v * GameDelta.g_playerDTime, Space.World);
    }
}
