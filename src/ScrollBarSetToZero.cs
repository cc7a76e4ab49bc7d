/*
 * Sets the attached scroll bar's value to zero when the object wakes.
 */
using UnityEngine;

[RequireComponent(typeof(UIScrollBar))]
public class ScrollBarSetToZero : MonoBehaviour 
{
    void Awake()
    {
        GetComponent<UIScrollBar>().value = 0f;
    }
}
