/*
 * Draws editor gizmos at this transform: a cube of edge _size in _color, plus axis lines twice
 * _size long, blue forward, green up and red right.
 */
using UnityEngine;

public class TransformHighlight : MonoBehaviour {

    public Color _color;
    public float _size = 1f;
    void OnDrawGizmos() {
        Gizmos.color = _color;
        Gizmos.DrawCube(transform.position, Vector3.one * _size);

        Gizmos.color = Color.blue;
        Gizmos.DrawLine(transform.position, transform.position + transform.forward * (_size * 2f));
        Gizmos.color = Color.green;
        Gizmos.DrawLine(transform.position, transform.position + transform.up * (_size * 2f));
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + transform.right * (_size * 2f));
    }
}
