/*
 * In Awake, hides the sprite while the saved Tutorial option is below 6 and shows it otherwise.
 */
using UnityEngine;

public class TutorialActivate : MonoBehaviour 
{
    public UISprite _sprite;

    private void Awake()
    {
        if (UserData.Instance.GetOptionValue(DataOptions.Tutorial) < 6)
        {
            _sprite.alpha = 0;
        }
        else
        {
            _sprite.alpha = 1;
        }
    }
}
