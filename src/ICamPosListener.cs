/*
 * Interface for receivers of a camera position given as a Unity Vector3.
 */
using UnityEngine;

public interface ICamPosListener {
    void ChangePos(Vector3 camPos);
}
