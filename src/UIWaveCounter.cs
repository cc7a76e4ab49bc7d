/*
 * Displays the number of the most recently started enemy wave, updated from ENEMY_WAVE_STARTED;
 * the listener lives from Awake to OnDestroy.
 */
using UnityEngine;

public class UIWaveCounter : MonoBehaviour 
{
	[SerializeField] private UILabel _label;
	
	private void Awake()
	{
		Messenger<int>.AddListener(Messages.ENEMY_WAVE_STARTED,OnWaveStarted);
	}
	
	private void OnDestroy()
	{
		Messenger<int>.RemoveListener(Messages.ENEMY_WAVE_STARTED,OnWaveStarted);
	}
	
	private void OnWaveStarted( int waveNum )
	{
		_label.text = waveNum.ToString();
	}
}
