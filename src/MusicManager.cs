/*
 * Plays clips through two audio sources and restores their on/off volumes from PlayerPrefs at
 * start. The single instance survives scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MusicManager : MonoBehaviour
{
    public static MusicManager instance;
    public AudioClip mainmenu;
    public AudioClip selection;

    public AudioClip gameplay;

    public AudioSource musicAudioSource;
    public AudioSource soundsAudioSource;

    [Header("GUI Sounds")]
    public AudioClip clickButton;
    public AudioClip popup;
    
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
	// Use this for initialization
	void Start ()
    {
        // Any stored value other than 1 mutes the source and is saved back as 0; a missing key
        // counts as 1, so a fresh install starts with sound on.
        if (PlayerPrefs.GetInt("SoundVolume",1) == 1)
        {
            PlayerPrefs.SetInt("SoundVolume", 1);
            soundsAudioSource.volume = 1;
        }
        else
        {
            soundsAudioSource.volume = 0;
            PlayerPrefs.SetInt("SoundVolume", 0);
        }
        if (PlayerPrefs.GetInt("MusicVolume",1) == 1)
        {
            musicAudioSource.volume = 1;
            PlayerPrefs.SetInt("MusicVolume", 1);
        }
        else
        {
            musicAudioSource.volume = 0;
            PlayerPrefs.SetInt("MusicVolume", 0);
        }
    }
    public void PlaySound(AudioClip pClip)
    {
        // Assigning a new clip and calling Play replaces whatever this source was playing, so only
        // one clip per source is heard at a time.
        soundsAudioSource.clip = pClip;
        soundsAudioSource.Play();
    }
    public void PlayMusic(AudioClip pClip)
    {
        musicAudioSource.clip = pClip;
        musicAudioSource.Play();
    }
    public void MusicVolume(int volume)
    {
        musicAudioSource.volume=volume;
    }

    public void SoundVolume(float volume)
    {
        soundsAudioSource.volume = volume;
    }
}
