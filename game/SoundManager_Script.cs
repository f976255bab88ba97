/*
 * Plays the game's music, UI effects and level result sounds from one object that persists across
 * scene loads, reached by other scripts through the static _instance. Each sound goes through the
 * AudioSource on a fixed child: child 0 for music, child 2 for clicks and dings, child 3 for fail
 * or complete clips. The change methods read the sliders and save the value to PlayerPrefs, while
 * the set methods apply a given volume and move the matching slider to it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SoundManager_Script : MonoBehaviour
{
	public static SoundManager_Script _instance;
	public Slider volumeSilder;
	public Slider musicSilder;

	[Space(20)]
	public AudioClip mmSound;
	public AudioClip gpSound;
	public AudioClip buttonClick;
	public AudioClip levelFail;
	public AudioClip levelComplete;
	public AudioClip dingSound;

	void Awake () 
	{
		// The first instance to wake becomes _instance; a later copy destroys its own game object.
		if(_instance==null)
		{
			_instance = this;
		}
		else if(_instance!=this)
		{
			Destroy(this.gameObject);
		}

		DontDestroyOnLoad(this.gameObject);
	}
	public void changeVolume()
	{
		// Sets the global listener volume, so it scales every source, music included.
		AudioListener.volume = volumeSilder.value;
		PlayerPrefs.SetFloat("savedVolume",volumeSilder.value);
	}
	public void changeMusic_Vol()
	{
		// Music volume touches only child 0, leaving effects and result sounds unchanged.
		gameObject.transform.GetChild(0).GetComponent<AudioSource>().volume = musicSilder.value;
		PlayerPrefs.SetFloat("savedMusicVolume",musicSilder.value);
	}
	public void set_AudioListinerVolume(float volume)
	{
		AudioListener.volume = volume;
		volumeSilder.value = volume;
	}
	public void set_AudioListinerMusic(float volume)
	{
		gameObject.transform.GetChild(0).GetComponent<AudioSource>().volume = volume;
		musicSilder.value = volume;
	}
	public void playMusic_Sound(AudioClip clip)
	{
		gameObject.transform.GetChild(0).GetComponent<AudioSource>().clip = clip;
		gameObject.transform.GetChild(0).GetComponent<AudioSource>().Play();
	}
	public void gp_Sound_Stop()
	{
		gameObject.transform.GetChild(0).GetComponent<AudioSource>().Stop();
	}
	public void gp_Sound_Resume()
	{
		gameObject.transform.GetChild(0).GetComponent<AudioSource>().Play();
	}
	public void buttonClickSound()
	{
		// A click is dropped while child 2 is still playing, including during a ding.
		if(!gameObject.transform.GetChild(2).GetComponent<AudioSource>().isPlaying)
		{
			gameObject.transform.GetChild(2).GetComponent<AudioSource>().clip = buttonClick;
			gameObject.transform.GetChild(2).GetComponent<AudioSource>().Play();
			gameObject.transform.GetChild(2).GetComponent<AudioSource>().loop = false;
		}
	}
	public void dingSoundEffect()
	{
		// Unlike the click, the ding cuts off whatever child 2 is playing.
		gameObject.transform.GetChild(2).GetComponent<AudioSource>().clip = dingSound;
		gameObject.transform.GetChild(2).GetComponent<AudioSource>().Play();
		gameObject.transform.GetChild(2).GetComponent<AudioSource>().loop = false;
	}
	public void levelFail_Or_CompleteSound(AudioClip clip)
	{
		// Uses its own child so a result sound does not interrupt clicks or dings.
		gameObject.transform.GetChild(3).GetComponent<AudioSource>().clip = clip;
		gameObject.transform.GetChild(3).GetComponent<AudioSource>().Play();
	}
	public void Stop_levelFail_Or_CompleteSound()
	{
		gameObject.transform.GetChild(3).GetComponent<AudioSource>().Stop();
	}
}
