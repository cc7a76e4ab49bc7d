/*
 * Opens the URL stored in _link through Application.OpenURL each time the sibling Button reports a
 * click.
 */
using UnityEngine;

[RequireComponent(typeof(Button))]
public class Button_Link : MonoBehaviour
{
    public string _link;

    void Awake()
    {
        GetComponent<Button>().OnButtonClick += OnBtnClick;
    }

    void OnDestroy()
    {
        GetComponent<Button>().OnButtonClick -= OnBtnClick;
    }

    private void OnBtnClick()
    {
        Application.OpenURL(_link);
    }

}
