/*
 * Picks music and sound effects from inspector-assigned clips and plays them through SoundManager.
 * Awake registers this object as the static Instance and subscribes to the level-load, boss-spawn,
 * boss-killed and player-death messages; OnDestroy removes the same four. Start hands the boss
 * song to SoundManager and starts the menu music. Level loads switch between menu and game music,
 * and boss events cross-fade to the boss track and back. A common sound plays one random clip from
 * an array, every clip in an array, or a single clip.
 */
using UnityEngine;

public class SoundFactory : MonoBehaviour
{
    #region Variables
    #region Public

    public static SoundFactory Instance
    { get { return _instance; } }
    #endregion

    #region Editor

    [SerializeField]
    private AudioClip _songMenus;
    [SerializeField]
    private AudioClip _songGame;
    [SerializeField]
    private AudioClip _songBoss;

    [SerializeField]
    private AudioClipMidevik[] _enemyPopLight;
    [SerializeField]
    private AudioClipMidevik[] _enemyLandLight;
    [SerializeField]
    private AudioClipMidevik[] _enemyLandHeavy;
    [SerializeField]
    private AudioClipMidevik[] _itemLand;
    [SerializeField]
    private AudioClipMidevik _menuButtonConfirm;
    [SerializeField]
    private AudioClipMidevik _menuButtonCancel;
    [SerializeField]
    private AudioClipMidevik _heavyBoop;
    [SerializeField]
    private AudioClipMidevik _lightBoop;
    #endregion

    #region Components

    private static SoundFactory _instance = null;
    #endregion
    #endregion

    #region MonoMethods
    private void Awake()
    {
        // Each listener added here has a matching removal in OnDestroy and must stay paired with
        // it.
        Messenger<Levels>.AddListener(Messages.LEVEL_LOAD_START, OnLvlLoad);
        Messenger<string, Color>.AddListener(Messages.BOSS_SPAWNED, OnBossSpawn);
        Messenger.AddListener(Messages.BOSS_KILLED, StopBossSong);
        Messenger.AddListener(Messages.PLAYER_DEATH, StopBossSong);

        // The last object to run Awake becomes Instance; no existing instance is checked.
        _instance = this;
    }

    private void Start()
    {
        // The boss song is registered with SoundManager here, ahead of any cross-fade to the boss
        // track.
        SoundManager.Instance.SetAudioBoss(_songBoss);
        SoundManager.Instance.PlayMusic(_songMenus, false);
    }

    private void OnDestroy()
    {
        Messenger<Levels>.RemoveListener(Messages.LEVEL_LOAD_START, OnLvlLoad);
        Messenger<string, Color>.RemoveListener(Messages.BOSS_SPAWNED, OnBossSpawn);
        Messenger.RemoveListener(Messages.BOSS_KILLED, StopBossSong);
        Messenger.RemoveListener(Messages.PLAYER_DEATH, StopBossSong);
    }
    #endregion
    #region Helpers

    private void OnLvlLoad(Levels lvl)
    {
        // Both menu levels play the menu song; every other level plays the game song.
        switch (lvl)
        {
            case Levels.Menu:
                SoundManager.Instance.PlayMusic(_songMenus, true);
                break;
            case Levels.ItemsMenu:
                SoundManager.Instance.PlayMusic(_songMenus, true);
                break;
            default:
                SoundManager.Instance.PlayMusic(_songGame, true);
                break;
        }
    }

    #region CommonSounds
    public void PlayCommonSound(SoundCommon sound)
    {
        // SoundCommon values without a case play nothing.
        switch (sound)
        {
            case SoundCommon.EnemyPopLight:
                PlayAudioRandClip(_enemyPopLight);
                break;
            case SoundCommon.EnemyLandLight:
                PlayAudioRandClip(_enemyLandLight);
                break;
            case SoundCommon.MenuButtonConfirm:
                PlayAudioClip(_menuButtonConfirm);
                break;
            case SoundCommon.MenuButtonCancel:
                PlayAudioClip(_menuButtonCancel);
                break;
            case SoundCommon.EnemyLandHeavy:
                // A heavy landing plays every clip in the array at once instead of picking one.
                PlayAllClips(_enemyLandHeavy);
                break;
            case SoundCommon.HeavyBoop:
                PlayAudioClip(_heavyBoop);
                break;
            case SoundCommon.LightBoop:
                PlayAudioClip(_lightBoop);
                break;
        }
    }

    private void OnBossSpawn(string name, Color color)
    { SoundManager.Instance.CrossFadeToSong(SoundManager.FadeToSong.Boss); }
    /// <summary>
    /// Both a boss kill and a player death return to the game track.
    /// </summary>
    private void StopBossSong()
    { SoundManager.Instance.CrossFadeToSong(SoundManager.FadeToSong.Game); }

    private void PlayAudioRandClip(AudioClipMidevik[] clips)
    { SoundManager.Instance.PlaySound(clips[Random.Range(0, clips.Length)]); }

    public void PlayItemLand(float volumeMultiplier)
    {
        int index = Random.Range(0, _itemLand.Length);
        // Scales the clip's volume and clamps it at 1. Example: a base of 0.6 with multiplier 2
        // gives 1.2, which becomes 1. The fields are passed one by one so the adjusted volume is
        // used.
        float volume = _itemLand[index]._volume * volumeMultiplier;
        if (volume > 1)
        { volume = 1; }
        SoundManager.Instance.PlaySound(_itemLand[index]._clip, _itemLand[index]._pitchOffset, _itemLand[index]._initPitch, volume);
    }

    public void PlayEnemyLandDead(float volumeMultiplier)
    {
        // Same clamped-volume path as PlayItemLand, drawn from the light enemy landing clips.
        int index = Random.Range(0, _enemyLandLight.Length);
        float volume = _enemyLandLight[index]._volume * volumeMultiplier;
        if (volume > 1)
        { volume = 1; }
        SoundManager.Instance.PlaySound(_enemyLandLight[index]._clip, _enemyLandLight[index]._pitchOffset, _enemyLandLight[index]._initPitch, volume);
    }

    private void PlayAllClips(AudioClipMidevik[] clips)
    { for (int i = 0; i < clips.Length; i++) { SoundManager.Instance.PlaySound(clips[i]); } }
    private void PlayAudioClip(AudioClipMidevik clip)
    { SoundManager.Instance.PlaySound(clip); }
    #endregion
    #endregion
}
