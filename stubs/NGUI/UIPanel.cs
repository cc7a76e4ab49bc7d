// Stand-in for NGUI (UIPanel): a widget container that keeps its alpha.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}
