using UnityEngine;

/// <summary>
/// One instance kept across scenes: a music source and an effects source. SLOT_GAME_SOUND holds 1
/// for sound on and 0 for off; with no saved value the sound is on.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	public AudioSource musicSource;
	public AudioSource effectSource;

	public AudioClip mainSceneMusic;
	public AudioClip themeSelectionMusic;
	public AudioClip gamePlayMusic;
	public AudioClip buttonClick;
	public AudioClip flipCard;
	public AudioClip numberOpen;
	public AudioClip stopReel;

	void Awake () {
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		Mute(PlayerPrefs.GetInt("SLOT_GAME_SOUND", 1) == 0);
	}

	public void SetSound(bool isOn) {
		PlayerPrefs.SetInt("SLOT_GAME_SOUND", isOn ? 1 : 0);
		Mute(!isOn);
	}

	void Mute(bool mute) {
		musicSource.mute = mute;
		effectSource.mute = mute;
	}

	void PlayMusic(AudioClip music) {
		musicSource.clip = music;
		musicSource.loop = true;
		musicSource.Play();
	}

	public void PlayMainSceneSound() {
		PlayMusic(mainSceneMusic);
	}

	public void PlayThemeSelectionSceneSound() {
		PlayMusic(themeSelectionMusic);
	}

	public void PlayGamePlaySound() {
		PlayMusic(gamePlayMusic);
	}

	public void PlayButtonClickSound() {
		effectSource.PlayOneShot(buttonClick);
	}

	public void PlayFlipCardSound() {
		effectSource.PlayOneShot(flipCard);
	}

	public void PlayNumberOpenSound() {
		effectSource.PlayOneShot(numberOpen);
	}

	public void PlayStopReelSound() {
		effectSource.PlayOneShot(stopReel);
	}
}
