// Stand-in for NGUI (UIWidget): a widget that keeps its colour, alpha and size; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	// Anchors are not modelled: there is no screen layout to follow.
	public void ResetAnchors() { }
	public void UpdateAnchors() { }
}
