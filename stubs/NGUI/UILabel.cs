// Stand-in for NGUI (UILabel): a text widget that keeps its text and effect colours.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = "";
	public Color effectColor = Color.black;
	public Color gradientBottom = Color.white;
}
