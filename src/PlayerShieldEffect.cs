/*
 * Drives one shield piece. It plays its single clip forward from 0 to open, or backward from the
 * end to close. On break it launches pooled debris from the piece's current pose.
 */
using UnityEngine;

public class PlayerShieldEffect : MonoBehaviour
{
    [SerializeField]
    FlyingDebris _debris;
    [SerializeField]
    Animation _anim;
    [SerializeField]
    Vector3 _launchDir;
    [SerializeField]
    BrataVex.MinMaxFloatValue _launchForce;

    float _clipLength;

    void Awake()
    {
        _clipLength = _anim.clip.length;
        GameObjectFactory.InitPooledObjects(_debris.gameObject, 3);
    }

    public void Open(bool open)
    {
        string clipName = _anim.clip.name;
        _anim[clipName].speed = open ? 1 : -1;
        _anim[clipName].time = open ? 0 : _clipLength;
        _anim.Play();
    }

    public void Break()
    {
        FlyingDebris debris = GameObjectFactory.GetObjectInstance(_debris.gameObject, false).GetComponent<FlyingDebris>();
        debris.transform.position = transform.position;
        debris.transform.rotation = transform.rotation;
        // The launch vector is _launchDir scaled by a random force, then rotated into this piece's
        // orientation.
        debris.Launch(transform.rotation * (_launchDir * _launchForce.RandomValue));
    }

    public float ClipLength { get { return _clipLength; } }
}
