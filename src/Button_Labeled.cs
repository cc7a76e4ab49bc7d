/*
 * A Button whose SetText writes to an assigned label.
 */
using UnityEngine;

public class Button_Labeled : Button
{
    [SerializeField]
    private UILabel _label;
    public void SetText(string text)
    {
        _label.text = text;
    }
	
}
