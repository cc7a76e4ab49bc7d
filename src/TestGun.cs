/*
 * Fires the assigned gun's bullet once on each frame that H goes down.
 */
using UnityEngine;

public class TestGun : MonoBehaviour {

    public Gun_Abstract _gun;

    void Update() {
        if (Input.GetKeyDown(KeyCode.H)) {
            _gun.FireBullet();
        }
    }
}
