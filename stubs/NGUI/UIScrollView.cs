// Stand-in for NGUI (UIScrollView): a scrolled area; nothing scrolls, so resetting does nothing.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() { }
}
