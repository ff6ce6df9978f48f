/*
 * Keeps the sound setting in PlayerPrefs, where 0 means on and 1 means off, so a missing key
 * counts as on. Awake publishes the singleton and registers it with InGameController. Start pushes
 * the stored value through the setter. The setter saves the value, swaps the on and off buttons,
 * and enables or disables audio on MusicController when one exists.
 */
using UnityEngine;

public class OptionsManager : BaseController 
{	
	private const string SOUND_KEY = "SOUND_KEY";
	
	private bool _soundOn;

	public GameObject SoundOnButton;
	public GameObject SoundOffButton;

	//Singleton
	private static OptionsManager _instance = null;
	public static OptionsManager Instance{get{return _instance;}}


	void Awake () 
	{
		_instance = this;
		InGameController.Instance.AddController (this);
	}
	
	public bool SoundOn
	{
		get{
			// Every get reads PlayerPrefs again, so the field only mirrors the stored value.
			int soundInYourPrefs = PlayerPrefs.GetInt(SOUND_KEY, 0);
			if(soundInYourPrefs == 0)
			{
				_soundOn = true;
			}
			else //1 means false
			{
				_soundOn = false;
			}
			return _soundOn;
		}
		set{
			_soundOn = value;
			SetSound(_soundOn);
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// Applies the stored choice at every start.
		SoundOn = SoundOn; //To set sound at start
	}

	public void SetSound(bool soundFlag)
	{
		int soundInYourPrefs = 0;
		
		if(!soundFlag)
		{
			soundInYourPrefs = 1;
		}
		PlayerPrefs.SetInt(SOUND_KEY, soundInYourPrefs);
	

		if(soundFlag)
		{
			SoundOnButton.SetActive(true);
			SoundOffButton.SetActive(false);

            if(MusicController.Instance != null)
            {
                MusicController.Instance.EnableAudio();
            }
		}
		else
		{
            SoundOnButton.SetActive(false);
            SoundOffButton.SetActive(true);

            if(MusicController.Instance != null)
            {
                MusicController.Instance.DisableAudio();
            }
		}
	}
}
