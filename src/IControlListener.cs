/*
 * Receives input as a press or release per button, an integer direction and a cursor position.
 */
using UnityEngine;

public interface IControlListener {
    void ShootPress(bool press);
    void SpellPress(bool press);
    void LeftPress(bool press);
    void RightPress(bool press);
    void PausePress(bool press);

    void DirPress(int dir);
    void SetCursorPos(Vector3 pos);
}
