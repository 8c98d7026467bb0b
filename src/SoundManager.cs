using UnityEngine;

/// <summary>
/// Singleton audio player; the mute flag is kept in PlayerPrefs under "SoundGame" so it survives
/// restarts.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance = null;

	public AudioClip efxClicked;

    public AudioClip changeScene;

    public AudioClip addTurnLucky;

    public AudioClip looseTurnLucky;

    public AudioClip rewardLucky;
    
    public AudioClip clickLucky;

    public AudioClip SlowLucky;

    public AudioClip FastLucky;

    public AudioClip nomoney;

    public AudioClip buySeccus;


    public AudioSource efxSource;

    public AudioSource musicSouce;


    private bool isSoundOn = true;

    public float lowPitchRange = .95f;

    public float highPitchRange = 1.05f;

		public bool IsSoundOn {
				get {
						return this.isSoundOn;
				}
				set {
						isSoundOn = value;
				}
		}

				/// <summary>
				/// A duplicate destroys its own object, but the code below still runs on it before
				/// the destroy takes effect at the end of the frame.
				/// </summary>
				void Awake ()
    {
		//Check if instance already exists
		if (instance == null)
			
			//if not, set instance to this
			instance = this;
		
		//If instance already exists:
		else
			
			//Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a SoundManager.
			Destroy(gameObject);	
        
        // A missing key reads as 0, so a first run starts with sound on; 1 means muted.
        int key = PlayerPrefs.GetInt("SoundGame");
        if (key == 0) {
            this.isSoundOn = true;
        } else {
            this.isSoundOn = false;
        }
		//Sets this to not be destroyed when reloading scene
		DontDestroyOnLoad(gameObject);
		
	}
	
    public void PlaySingle(AudioClip clip)
    {
        // Muting blocks new clips only; a clip already playing is not stopped here.
        if (!this.isSoundOn){
            return;
        }
		//Set the clip of our efxSource audio source to the clip passed in as a parameter.
		efxSource.clip = clip;
		
		//Play the clip.
		efxSource.Play ();
    }

	/// <summary>
	/// Lucky-wheel sounds go through the music source, so starting one replaces whatever music is
	/// playing.
	/// </summary>
	public void PlayMusic(AudioClip clip)
    {
        if (!this.isSoundOn){
            return;
        }
		//Set the clip of our musicSouce audio source to the clip passed in as a parameter.
		musicSouce.clip = clip;
		
		//Play the clip.
		musicSouce.Play ();
	}

    /// <summary>
    /// Writes the same "SoundGame" values that Awake reads: 1 for muted, 0 for sound on.
    /// </summary>
    public void Mute(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetInt("SoundGame", 1);
            this.isSoundOn = false;
        }
        else
        {
            PlayerPrefs.SetInt("SoundGame", 0);
            this.isSoundOn = true;
        }
    }

    public void PlayEfxClicked()
    {
        PlaySingle(efxClicked);
    }

    public void PlayEfxChangeScene()
    {
        PlaySingle(changeScene);
    }

    public void PlayEfxClickLucky()
    {
        PlaySingle(clickLucky);
    }

    public void PlayEfxNoMoney()
    {
        PlaySingle(nomoney);
    }

    public void PlayEfxBuySec()
    {
        PlaySingle(buySeccus);
    }

    public void PlaySoundAddTurn()
    {
        PlayMusic(addTurnLucky);
    }

    public void PlaySoundLooseTurn()
    {
        PlayMusic(looseTurnLucky);
    }

    public void PlaySoundReward()
    {
        PlayMusic(rewardLucky);
    }

    public void PlaySoundSlowLucky()
    {
        PlayMusic(SlowLucky);
    }

    public void PlaySoundFastLucky()
    {
        PlayMusic(FastLucky);
    }


}
