/*
 * Plays the configured common sound through SoundFactory when the sibling Button is pressed down;
 * releases play nothing.
 */
using UnityEngine;

[RequireComponent(typeof(Button))]
public class Button_SFX : MonoBehaviour
{
    public SoundCommon _sound = SoundCommon.MenuButtonConfirm;
	
    // Use this for initialization
	void Awake ()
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
            SoundFactory.Instance.PlayCommonSound(_sound);
        }
    }
}
