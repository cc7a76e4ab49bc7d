/*
 * Switches a character between Animator-driven posing and a physics ragdoll in response to
 * Hitable_Obj events. On dispose the Animator is turned off and each child Rigidbody becomes
 * non-kinematic with its collider on; on reset the reverse happens.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Hitable_Obj))]
public class AnimationHitableObj : MonoBehaviour
{
    private Animator _anim;
    private Rigidbody[] _ragdollParts;
    private float _boneMass = 5f;

    private void Awake()
    {
        _anim = GetComponent<Animator>();
        _ragdollParts = GetComponentsInChildren<Rigidbody>();

        for (int i = 0; i < _ragdollParts.Length; ++i)
        {
            // Every ragdoll part gets the same mass of 5.
            _ragdollParts[i].mass = _boneMass;
        }

        Hitable_Obj hitable = GetComponent<Hitable_Obj>();
        hitable.OnObjectReset += OnObjectReset;
        hitable.OnObjectDisposed += OnObjectDisposed;
    }

    private void OnDestroy()
    {
        Hitable_Obj hitable = GetComponent<Hitable_Obj>();
        if (hitable != null)
        {
            hitable.OnObjectReset -= OnObjectReset;
            hitable.OnObjectDisposed -= OnObjectDisposed;
        }
    }

    private void OnObjectReset()
    {
        _anim.enabled = true;
        RagDoll(false);
    }

    private void OnObjectDisposed()
    {
        _anim.enabled = false;
        RagDoll(true);
    }

    private void RagDoll(bool enable)
    {
        for (int i = 0; i < _ragdollParts.Length; ++i)
        {
            _ragdollParts[i].collider.enabled = enable;
            _ragdollParts[i].isKinematic = !enable;
        }

        // GetComponentsInChildren also returns this object's own Rigidbody, so the root's collider
        // and body are set after the loop. This leaves the root kinematic with its collider on in
        // both states.
        collider.enabled = true;
        rigidbody.isKinematic = true;
    }
}
