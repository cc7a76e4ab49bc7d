/*
 * Plays the assigned clip whenever the object is enabled, provided the object factory is
 * initialized.
 */
using UnityEngine;

public class PlayAudioOnEnable : MonoBehaviour
{
    public AudioClipMidevik _audio;

    private void OnEnable()
    {
        if (GameObjectFactory.FactoryInitialized)
        {
            SoundManager.Instance.PlaySound(this._audio);
        }
    }
}
