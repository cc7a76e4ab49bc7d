using UnityEngine;

/// <summary>
/// The full-screen "sky" touch area of the game HUD. UIPlayer switches it off once the player's
/// controller is set, so nothing is read from it.
/// </summary>
public class TouchClick : MonoBehaviour
{
}
