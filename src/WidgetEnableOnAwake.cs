/*
 * On Awake, enables the required UIWidget and sets its alpha to fully opaque.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class WidgetEnableOnAwake : MonoBehaviour {

    void Awake() {
        GetComponent<UIWidget>().enabled = true;
        GetComponent<UIWidget>().alpha = 1;
    }
}
