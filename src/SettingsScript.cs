/*
 * Handles the settings menu. One handler fans a set of buttons out or folds them back with
 * LeanTween. Two toggles switch music and sound on or off and save each choice in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingsScript : MonoBehaviour {

	public GameObject[] Placeholders;
	public GameObject[] Buttons;
	public Toggle musicToggle;
	public Toggle soundToggle;

	void Start() {
	}
	/// <summary>
	/// True moves each button after the first to the placeholder one place before it, so
	/// Placeholders needs at least Buttons.Length - 1 entries; false folds them all onto the first
	/// button.
	/// </summary>
	public void onClick (bool value) {
		if (value) {
			MusicManager.instance.PlayMusic(MusicManager.instance.clickButton);
			for (int i = 1; i < Buttons.Length; i++) {
				LeanTween.move (Buttons [i], Placeholders [i - 1].transform.position, .2f).setEaseOutBounce ();
			}
		} else {
			MusicManager.instance.PlayMusic(MusicManager.instance.clickButton);
			for (int i = 1; i < Buttons.Length; i++) {
				LeanTween.move (Buttons [i], Buttons [0].transform.position, .3f).setEaseInBounce ();
			}
		}
	}
		
	public void MusicToggle() {
		MusicManager.instance.PlayMusic(MusicManager.instance.clickButton);
		if (musicToggle.isOn == true)
		{
			PlayerPrefs.SetInt("MusicVolume", 1);
			MusicManager.instance.MusicVolume(1);
		}
		else
		{
			PlayerPrefs.SetInt("MusicVolume", 0);
			MusicManager.instance.MusicVolume(0);
		}
	}

	public void SoundToggle() {
		MusicManager.instance.PlayMusic(MusicManager.instance.clickButton);
		if (soundToggle.isOn == true)
		{
			// The stored flag is 1 while the volume set is 0.8.
			PlayerPrefs.SetInt("SoundVolume", 1);
			MusicManager.instance.SoundVolume(0.8f);
		}
		else
		{
			PlayerPrefs.SetInt("SoundVolume", 0);
			MusicManager.instance.SoundVolume(0);
		}
	}
}
