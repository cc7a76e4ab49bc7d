// Stand-in for NGUI (UIButton): only declared by the scripts, no member is used.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
