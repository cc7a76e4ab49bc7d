/*
 * Interface notified with the world position where an enemy was spotted.
 */
using UnityEngine;

public interface IEDetectListener {
    void EnemySpotted(Vector3 position);
}
