/*
 * Owns the game's two audio sources, one for music and one for sound effects, and keeps their mute
 * settings across sessions in PlayerPrefs. Awake publishes the static Instance, keeps the object
 * across scenes and restores the saved mute states. OnDestroy writes those states back as 1 for on
 * and 0 for off. Scenes call it to swap the background track, play one-shot effects and clicks,
 * and toggle either source. The toggles raise static events carrying the new mute state.
 */
using UnityEngine;

public class SFXManager : MonoBehaviour
{
    public delegate void SFXenabledHandler(bool val);

    public static event SFXenabledHandler IsMusicEnabledChange;
    public static event SFXenabledHandler IsSoundEnabledChange;

    public static SFXManager Instance;

    public AudioSource MusicAudioSource;
    public AudioSource SoundsAudioSource;

    [Space(10)]
    public AudioClip ClickAudioClip;

    protected SFXManager()
    {
    }

    public bool MusicMuted
    {
        get { return MusicAudioSource.mute; }
        set { MusicAudioSource.mute = value; }
    }

    public bool SoundMuted
    {
        get { return SoundsAudioSource.mute; }
        set { SoundsAudioSource.mute = value; }
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);

        // A stored 0 mutes and pauses the music, and any other value unmutes and starts it;
        // without the key, the source keeps its inspector settings.
        if (PlayerPrefs.HasKey("MusicEnabled"))
        {
            int musicEnabled = PlayerPrefs.GetInt("MusicEnabled");
            if (musicEnabled == 0)
            {
                MusicAudioSource.mute = true;
                MusicAudioSource.Pause();
            }
            else
            {
                MusicAudioSource.mute = false;
                MusicAudioSource.Play();
            }
        }

        // The sound source is only muted or unmuted here; it is not paused or started.
        if (PlayerPrefs.HasKey("SoundEnabled"))
        {
            int isSoundEnabled = PlayerPrefs.GetInt("SoundEnabled");
            if (isSoundEnabled == 0)
            {
                SoundsAudioSource.mute = true;
            }
            else
            {
                SoundsAudioSource.mute = false;
            }
        }
        else
        {
		    // Without a saved key, this assignment leaves mute as it already was.
		    SoundMuted = SoundsAudioSource.mute;
	    }

        // Applies the saved music mute again, this time without changing playback.
        if (PlayerPrefs.HasKey("MusicEnabled"))
        {
            int isMusicEnabled = PlayerPrefs.GetInt("MusicEnabled");
            if (isMusicEnabled == 0)
            {
                MusicAudioSource.mute = true;
            }
            else
            {
                MusicAudioSource.mute = false;
            }
        }
        else
        {
		    MusicMuted = MusicAudioSource.mute;
	    }
    }

    public void PlaySound(AudioClip clip, float soundVolume = 1f, float pitch = 1)
    {
        // Pitch stays set on the shared source until the next PlaySound or PlayClick.
        SoundsAudioSource.pitch = pitch;
        SoundsAudioSource.PlayOneShot(clip, soundVolume);
    }

    public void PlayClick(float volume = 1f)
    {
        SoundsAudioSource.pitch = 1;
        SoundsAudioSource.PlayOneShot(ClickAudioClip, volume);
    }

    public void ChangeBackgroundMusicTo(AudioClip clip, float volume = 1)
    {
        // Stop, swap, then Play always restarts from the beginning, even when the new clip is the
        // one already playing.
        MusicAudioSource.Stop();
        MusicAudioSource.clip = clip;
        MusicAudioSource.volume = volume;
        MusicAudioSource.Play();
    }

    public void StopBackgroundMusic()
    {
        MusicAudioSource.Stop();
    }

    /// <summary>
    /// True mutes and pauses the sound source; false, the default, unmutes it and calls Play.
    /// </summary>
    public void TurnOffSounds(bool val = false)
    {
        if (val)
        {
            SoundsAudioSource.mute = true;
            SoundsAudioSource.Pause();
        }
        else
        {
            SoundsAudioSource.mute = false;
            SoundsAudioSource.Play();
        }
    }

    public void TurnOffMusic(bool val = false)
    {
        if (val)
        {
            MusicAudioSource.mute = true;
            MusicAudioSource.Pause();
        }
        else
        {
            MusicAudioSource.mute = false;
            MusicAudioSource.Play();
        }
    }

    public void ChangeMusicState()
    {
        MusicAudioSource.mute = !MusicAudioSource.mute;

        // Listeners receive the new mute value, so true means the music is now off.
        if (IsMusicEnabledChange != null)
            IsMusicEnabledChange(MusicAudioSource.mute);

        if (MusicAudioSource.mute)
            MusicAudioSource.Pause();
        else
            MusicAudioSource.Play();
    }

    public void ChangeSoundState()
    {
        SoundsAudioSource.mute = !SoundsAudioSource.mute;

        if (IsSoundEnabledChange != null)
            IsSoundEnabledChange(SoundsAudioSource.mute);


        if (SoundsAudioSource.mute)
            SoundsAudioSource.Pause();
        else
            SoundsAudioSource.Play();
    }

    public void OnDestroy()
    {
        // Saved as enabled flags, the inverse of mute, so a muted source stores 0.
        PlayerPrefs.SetInt("MusicEnabled", (MusicAudioSource.mute) ? 0 : 1);
        PlayerPrefs.SetInt("SoundEnabled", (SoundsAudioSource.mute) ? 0 : 1);
        PlayerPrefs.Save();
    }

    void Update()
    {
        // Escape quits.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
