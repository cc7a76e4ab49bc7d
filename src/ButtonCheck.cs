/*
 * Makes a Button act as a toggle: each press-down flips an on/off state and raises OnActivate with
 * the new value, while releases are ignored; SetActive sets the state directly and raises the
 * event too. The state starts on without raising anything, so the first press reports off.
 */
using UnityEngine;


[RequireComponent(typeof(Button))]
public class ButtonCheck : MonoBehaviour
{
    private bool _active = true;
    public event System.Action<bool> OnActivate;

    void Awake()
    {
        GetComponent<Button>().OnButtonPress += OnBtnPress;
    }

    void OnDestroy()
    {
        GetComponent<Button>().OnButtonPress -= OnBtnPress;
    }

    private void OnBtnPress(bool press)
    {
        if (press)
        {
            SetActive(!_active);
        }
    }

    public void SetActive(bool active)
    {
        _active = active;
        if(OnActivate != null)
        {
            OnActivate(_active);
        }
    }
}
