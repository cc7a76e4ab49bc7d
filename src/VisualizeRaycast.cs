using UnityEngine;

/// <summary>
/// Draws a stretched cylinder over the volume a capsule cast sweeps between p1 and p2 along dir,
/// for debugging.
/// </summary>
public class VisualizeRaycast {

    static Transform shape;
    public float range = 10;
    public static void RenderVolume(Vector3 p1, Vector3 p2, float radius, Vector3 dir, float distance, Material mat) {
        // One shared cylinder serves every call; mat only applies when it is created, and later
        // calls ignore a different material.
        if (!shape) {
            shape = GameObject.CreatePrimitive(PrimitiveType.Cylinder).transform;
            // The collider is turned off so the debug shape cannot block the casts it shows.
            shape.collider.enabled = false;
            shape.renderer.material = mat;
        }
        Vector3 localScale;
        // The cylinder is two units tall along local y, so y is halved. Radius 0.5 with p1 and p2
        // two units apart and distance 10 gives a scale of (1, 1.5, 11).
        float width = radius*2f;
        localScale.x = width;
        localScale.y = (Vector3.Distance(p2, p1) + width)/2f;
        localScale.z = distance + width;
        shape.localScale = localScale;
        // Centres the shape midway between the start capsule centre and the end of the sweep.
        shape.position = (p1 + p2 + dir.normalized*distance)/2f;
        // Local z follows dir and local y runs from p1 to p2, matching the z and y scales set
        // above.
        shape.rotation = Quaternion.LookRotation(dir, p2 - p1);
        shape.renderer.enabled = true;
    }
}
