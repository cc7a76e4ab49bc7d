/*
 * Recomputes the linked RaycastFloor's radius from enemy size whenever the inherited event fires.
 */
using UnityEngine;

public class RaycastResizeOnEvent : HitableObjectEvent
{
    [SerializeField]
    private RaycastFloor _raycast;

    protected override void OnEvent(Vector3 pos)
    {
        _raycast.ResizeRayLength();
    }
}
