/*
 * Keeps the music and SFX volume options in UserData in step with two sliders and stores them as
 * whole percentages. Slider changes and the confirm button write the values, and OnEnable reads
 * them back onto the sliders. When no player exists yet, both volumes are reset to 100. This reset
 * happens at Awake, after data loads and when a player is created.
 */
using UnityEngine;

public class OptionMenu : MonoBehaviour {
	private const int INIT_VOL_SFX = 100;
	private const int INIT_VOL_MUSIC = 100;

	public Button _confirm;
	public OptionSlider _music;
	public OptionSlider _sfx;
	private void Awake() {	
		PlayerNameMenu.OnPlayerCreated += OnPlayerNameCreated;
		_confirm.OnButtonPress += OnBtnPress;
		_music.AddSliderListener(OnMusicVolChanged);
		_sfx.AddSliderListener(OnSFXVolChanged);
		if(!UserData.Instance.IsPlayerCreated)
		{
			OnPlayerNameCreated();
		}
		UserData.OnDataLoaded += OnDataLoaded;
	}

	private void OnDestroy() {
		PlayerNameMenu.OnPlayerCreated -= OnPlayerNameCreated;
		_confirm.OnButtonPress -= OnBtnPress;
		_music.RemoveSliderListener(OnMusicVolChanged);
		_sfx.RemoveSliderListener(OnSFXVolChanged);
		UserData.OnDataLoaded -= OnDataLoaded;
	}

	private void OnDataLoaded() {
		if (!UserData.Instance.IsPlayerCreated) {
			OnPlayerNameCreated();
		}
	}

	private void OnEnable() {
		// update the display to the values read.
		_music.SetSliderValue(UserData.Instance.GetOptionValue(DataOptions.Music) / 100f);
		_sfx.SetSliderValue(UserData.Instance.GetOptionValue(DataOptions.SFX) / 100f);
	}

	private void OnPlayerNameCreated() {
		UserData.Instance.OptionSet(DataOptions.Music, Mathf.FloorToInt(INIT_VOL_MUSIC), false);
		UserData.Instance.OptionSet(DataOptions.SFX, Mathf.FloorToInt(INIT_VOL_SFX), false);
	}

	private void OnBtnPress(bool press) {
		if (press) {
			// FloorToInt truncates, so a slider at 0.555 stores 55.
			UserData.Instance.OptionSet(DataOptions.Music, Mathf.FloorToInt(_music.SliderValue * 100), false);
			UserData.Instance.OptionSet(DataOptions.SFX, Mathf.FloorToInt(_sfx.SliderValue * 100), false);
		}
	}
	private void OnSFXVolChanged()
	{
		UserData.Instance.OptionSet(DataOptions.SFX, Mathf.FloorToInt(_sfx.SliderValue * 100), false);
	}
	private void OnMusicVolChanged()
	{
		UserData.Instance.OptionSet(DataOptions.Music, Mathf.FloorToInt(_music.SliderValue * 100), false);
		
	}
		
}
