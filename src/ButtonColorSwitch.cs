/*
 * Shows a ButtonCheck's state: whenever OnActivate fires, it sets the sprite name and background
 * color to the on pair or the off pair. Nothing is applied at startup, so the inspector's sprite
 * and colors show until the first toggle or SetActive call.
 */
using UnityEngine;

[RequireComponent(typeof(ButtonCheck))]
public class ButtonColorSwitch : MonoBehaviour
{
    public UISprite _sprite;
    public UISprite _bkg;
    public Color _on;
    public Color _off;
    public string _onSprite;
    public string _offSprite;

	// Use this for initialization
	void Awake ()
    {
        GetComponent<ButtonCheck>().OnActivate += Activate;
	}

    void OnDestroy()
    {
        GetComponent<ButtonCheck>().OnActivate -= Activate;
    }

    private void Activate(bool activate)
    {
        if (activate)
        {
            ActivateSprite(_onSprite, _on);
        }
        else
        {
            ActivateSprite(_offSprite, _off);
        }
    }

    private void ActivateSprite(string name, Color col)
    {
        _sprite.spriteName = name;
        _bkg.color = col;
    }
}
