/*
 * At Start, warps the serialized enemy if _warp is set, then resets it either way.
 */
using UnityEngine;

public class TutorialWarpOnStart : MonoBehaviour
{
    [SerializeField]
    private Abstract_Enemy _obj;
    [SerializeField]
    private bool _warp = true;

    private void Start()
    {
        if (_warp)
        {
            _obj.Warp();
        }

        _obj.Reset();
    }

}
